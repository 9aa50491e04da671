/*
 * Builds the request objects for the DirectNet bank exchange: the sign-in steps, listing MT940 and
 * zed files, fetching one file, and confirming a download. Every method fills the same header
 * (language, vendor app, and vendor version cut to 10 characters). Each one then stamps
 * RequestContent with the local clock, the caller's transaction id and a fixed transaction name,
 * and sets that request's own parameters. The class holds no state, and nothing here enforces an
 * order of calls. Sequencing the dialog and reusing transaction ids is left to the caller.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using System;
using System.Globalization;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    public static class DxiConverter
    {
        /// <summary>
        /// Sends identId and pwd64 unchanged as IdentId and Password. vendorVersion.Length is read
        /// without a null check, so a null vendorVersion throws NullReferenceException here and in
        /// every other initializer-style method in this class.
        /// </summary>
        public static LoginByUserIdAndPwdRequest GetLoginRequestByUserIdAndPwd(string languageCode, string vendorApp, string vendorVersion, string transactionId, string identId, string pwd64)
        {
            // The nested initializers such as Header = { ... } set properties on objects the
            // request already holds rather than creating new ones. So they depend on the request's
            // constructor creating Header, RequestContent and the params object. The version is
            // cut to its first 10 characters: "12.3.4567.890" (13 chars) becomes "12.3.4567.",
            // while "1.0" passes unchanged.
            var ret = new LoginByUserIdAndPwdRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent = { ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture), TransactionId = transactionId, Transaction = "DxiLogin", LoginRequestParams = { IdentId = identId, Password = pwd64 } }
            };

            return ret;
        }

        /// <summary>
        /// The token index is sent as decimal text, so 2 becomes "2". The transaction name
        /// "DxiLoginTokenSelection" is what tells this request apart from the other login steps.
        /// </summary>
        public static TokenSelectionRequest GetTokenSelectionRequest(int tokenIndex, string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            var ret = new TokenSelectionRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent = { ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture), TransactionId = transactionId, Transaction = "DxiLoginTokenSelection", LoginRequestParams = { TokenIndex = tokenIndex.ToString()} }
            };

            return ret;
        }

        /// <summary>
        /// The secret is placed in Secret as given, with no encoding or trimming applied here.
        /// </summary>
        public static LoginByChallengeRequest GetLoginByChallengeRequest(string secret, string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            var ret = new LoginByChallengeRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent =
                {
                    ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture),
                    LoginRequestParams = { Secret = secret },
                    TransactionId = transactionId,
                    Transaction = "DxiLoginChallenge"
                }
            };

            return ret;
        }

        /// <summary>
        /// Like the token index, the contract collection index travels as text, so 0 becomes "0".
        /// </summary>
        public static LoginByContractCollectionSelectionRequest GetLoginByContractCollectionSelectionRequest(int selectedContractIndex, string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            var ret = new LoginByContractCollectionSelectionRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent =
                {
                    ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture), LoginRequestParams = { ContractCollectionIndex = selectedContractIndex.ToString()},
                    TransactionId = transactionId,
                    Transaction = "DxiLoginContractCollectionSelection"
                }
            };

            return ret;
        }

        /// <summary>
        /// Puts the new password in both NewPassword1 and NewPassword2 exactly as passed, so, as
        /// for the sign-in, any encoding must already be applied by the caller.
        /// </summary>
        public static LoginChangeInitialPasswordRequest GetLoginChangeInitialPasswordRequest(string languageCode, string vendorApp, string vendorVersion, string transactionId, string newPwd64)
        {
            var ret = new LoginChangeInitialPasswordRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent = { ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture), TransactionId = transactionId, Transaction = "DxiLoginChangeInitialPassword", LoginRequestParams = { NewPassword1 = newPwd64, NewPassword2 = newPwd64 } }
            };

            return ret;
        }

        #region File/Status

        /// <summary>
        /// The filter is fixed at FileStatus "new" and an empty AccountNumber. Callers cannot
        /// change either value through this method.
        /// </summary>
        public static MT940GetFileListRequest GetMT940GetFileListRequest(string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            var ret = new MT940GetFileListRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent =
                {
                    ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture), TransactionId = transactionId, Transaction = "mt940", FileListRequestParams = { FileStatus = "new", AccountNumber = string.Empty }
                }
            };

            return ret;
        }

        public static ZedGetFileListRequest GetZedGetFileListRequest(string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            // Uses plain assignments instead of an initializer, but still reads Header,
            // RequestContent and FileListRequestParams as existing objects. It therefore relies on
            // the constructor creating them.
            var ret = new ZedGetFileListRequest();
            ret.Header.Language = languageCode;
            ret.Header.VendorApp = vendorApp;
            // Unlike the initializer-style methods, a null or empty vendorVersion does not throw
            // here. VendorAppVersion is simply left at whatever the constructor set.
            if (!string.IsNullOrEmpty(vendorVersion))
                ret.Header.VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion;
            // DateTime.Now gives local time, not UTC. The invariant culture keeps the dots and
            // colons of "yyyy.MM.dd HH:mm:ss" regardless of the thread's culture, so 9:05:03 pm is
            // written as 21:05:03.
            ret.RequestContent.ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture);
            ret.RequestContent.TransactionId = transactionId;
            // "zed" is shared by the file list, file fetch and status update requests. Only the
            // request type and its params object distinguish them.
            ret.RequestContent.Transaction = "zed";
            ret.RequestContent.FileListRequestParams.FileStatus = "new";
            ret.RequestContent.FileListRequestParams.AccountNumber = string.Empty;
            return ret;
        }


        /// <summary>
        /// Confirms one zed file to the server, identified by both its id and its name.
        /// </summary>
        public static ZedStatusUpdateRequest GetZedStatusUpdateRequest(string languageCode, string vendorApp, string vendorVersion, string transactionId, string fileId, string fileName)
        {
            var ret = new ZedStatusUpdateRequest();
            ret.Header.Language = languageCode;
            ret.Header.VendorApp = vendorApp;
            // Same null-or-empty guard as the zed file list, so an absent version is not sent
            // truncated or as an exception.
            if (!string.IsNullOrEmpty(vendorVersion))
            {
                ret.Header.VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion;
            }
            ret.RequestContent.ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture);
            ret.RequestContent.TransactionId = transactionId;
            ret.RequestContent.Transaction = "zed";
            // The params object and the ZedFile are created here, replacing anything the
            // constructor may have set. The file list methods instead fill params that already
            // exist.
            ret.RequestContent.ZedStatusUpdateRequestParams = new ZedStatusUpdateRequestParams();
            ret.RequestContent.ZedStatusUpdateRequestParams.ZedFile = new ZedFile();
            ret.RequestContent.ZedStatusUpdateRequestParams.ZedFile.FileId = fileId;
            ret.RequestContent.ZedStatusUpdateRequestParams.ZedFile.FileName = fileName;
            // The status is always "successful". This method has no parameter for reporting a
            // failed download.
            ret.RequestContent.ZedStatusUpdateRequestParams.ZedFile.DownloadStatus = "successful";// zed file status.
            return ret;
        }


        /// <summary>
        /// Mirrors the zed status update with transaction "mt940", and also creates fresh params
        /// and an Mt940File before filling them.
        /// </summary>
        public static Mt940StatusUpdateRequest GetMt940StatusUpdateRequest(string languageCode, string vendorApp, string vendorVersion, string transactionId, string fileId, string fileName)
        {
            var ret = new Mt940StatusUpdateRequest();
            ret.Header.Language = languageCode;
            ret.Header.VendorApp = vendorApp;
            if (!string.IsNullOrEmpty(vendorVersion))
            {
                ret.Header.VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion;
            }
            ret.RequestContent.ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture);
            ret.RequestContent.TransactionId = transactionId;
            ret.RequestContent.Transaction = "mt940";
            ret.RequestContent.Mt940StatusUpdateRequestParams = new Mt940StatusUpdateRequestParams();
            ret.RequestContent.Mt940StatusUpdateRequestParams.Mt940File = new Mt940File();
            ret.RequestContent.Mt940StatusUpdateRequestParams.Mt940File.FileId = fileId;
            ret.RequestContent.Mt940StatusUpdateRequestParams.Mt940File.FileName = fileName;
            // As with zed, the only status this builder can report is "successful".
            ret.RequestContent.Mt940StatusUpdateRequestParams.Mt940File.DownloadStatus = "successful";// mt940 file status.
            return ret;
        }

        /// <summary>
        /// Requests a single named zed file. DownloadOption is "singleFile", FileStatus is empty,
        /// and fileName and accountNumber are passed through unchanged. vendorVersion must not be
        /// null.
        /// </summary>
        public static ZedGetFileRequest GetZedGetFileRequest(string fileName, string accountNumber, string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            var ret = new ZedGetFileRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent =
                {
                    ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture),
                    TransactionId = transactionId,
                    Transaction = "zed",
                    FileRequestParams = { DownloadOption = "singleFile", FileStatus = string.Empty, FileName = fileName, AccountNumber = accountNumber }
                }
            };

            return ret;
        }

        /// <summary>
        /// Same shape as the zed file request but with transaction "mt940". Both methods take the
        /// file name and account number first, before the shared header arguments.
        /// </summary>
        public static MT940GetFileRequest GetMT940GetFileRequest(string fileName, string accountNumber, string languageCode, string vendorApp, string vendorVersion, string transactionId)
        {
            var ret = new MT940GetFileRequest()
            {
                Header = { Language = languageCode, VendorApp = vendorApp, VendorAppVersion = vendorVersion.Length > 10 ? vendorVersion.Substring(0, 10) : vendorVersion },
                RequestContent =
                {
                    ClientTimestamp = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture),
                    TransactionId = transactionId,
                    Transaction = "mt940",
                    FileRequestParams = { DownloadOption = "singleFile", FileStatus = string.Empty, FileName = fileName, AccountNumber = accountNumber }
                }
            };

            // Like every builder here, it returns a new object on each call, so callers may modify
            // the result freely.
            return ret;
        }

        #endregion
    }
}
