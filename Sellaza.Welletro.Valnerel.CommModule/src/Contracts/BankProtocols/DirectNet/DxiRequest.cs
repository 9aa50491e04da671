/*
 * Envelope for a single DirectNet call. Type names the call kind. Beside it sits one property per
 * login step and per file operation, each holding that call's XML-serializable request. Nothing in
 * this class ties Type to the payload that is set, so the code that builds the envelope and the
 * code that reads it must keep the two in step. LogGuid and the System.Net cookie collection
 * travel with whichever payload is used.
 */
using System.Net;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet
{
    public class DxiRequest
    {
        public string LogGuid { get; set; }

        public RequestType Type { get; set; }

        public LoginByUserIdAndPwdRequest LoginByUserIdAndPwd { get; set; }

        public TokenSelectionRequest TokenSelectionRequest { get; set; }

        public LoginByChallengeRequest LoginByChallenge { get; set; }

        public LoginChangeInitialPasswordRequest LoginChangeInitialPassword { get; set; }

        public LoginByContractCollectionSelectionRequest LoginByContractCollectionSelection { get; set; }

        public ZedGetFileListRequest DownloadEsrFileList { get; set; }

        public MT940GetFileListRequest DownloadMT940FileList { get; set; }

        public ZedGetFileRequest DownloadEsrFile { get; set; }

        public MT940GetFileRequest DownloadMT940File { get; set; }

        public DtaUploadFileRequest DtaUploadFileRequest { get; set; }

        public Mt940StatusUpdateRequest Mt940StatusUpdateRequest { get; set; }

        public ZedStatusUpdateRequest EsrStatusUpdateRequest { get; set; }

        public CookieCollection Cookies { get; set; }

    }
}
