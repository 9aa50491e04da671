/*
 * Request kinds: login steps, logoff, then DTA and PAIN uploads, file and file-list downloads, and
 * file status updates.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet
{
    public enum RequestType
    {
        /// <summary>
        /// Numbered explicitly from 1, so default(RequestType), which is 0, matches no member.
        /// </summary>
        DxiUserIdPwdLoginRequest = 1,
        DxiLoginTokenSelectionRequest = 2,
        DxiLoginChallengeRequest = 3,
        DxiLoginChangeInitialPasswordRequest = 4,
        DxiLoginContractCollectionSelectionRequest = 5,
        Logoff = 6,
        UploadDta = 7,
        DownloadBesr = 8,
        DownloadMt940 = 9,
        DownloadEDocs = 10,
        DownloadEsrFileList = 11,
        DownloadMt940FileList = 12,
        DownloadEDocsFileList = 13,
        UpdateEsrFileStatus = 14,
        UpdateMt940FileStatus = 15,
        UpdateEDocsFileStatus = 16,
        UploadPAIN = 17,
    }
}
