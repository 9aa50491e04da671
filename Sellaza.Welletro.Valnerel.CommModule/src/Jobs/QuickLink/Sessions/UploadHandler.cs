/*
 * Base for QuickLink upload sessions. It keeps the platform services, connection parameters, batch
 * log and auth cookies, and loads the file to upload for a batch log item. It also offers Base64
 * and compression helpers for request and response content. Subclasses set _fileExtension in their
 * constructor, call the base ExecuteTask first, and then read _fileInfoExt. SetSessionInactive is
 * fixed to false, so upload sessions are not marked for disconnection.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink.Sessions
{
    public abstract class UploadHandler : CommResultsHandler, ISessionHandler
    {
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly QuickLinkParams _sellazaParams;
        protected readonly BatchLogDTO _batchLogDto;

        /// <summary>
        /// This is set by ExecuteTask and is null when no matching file was found. Subclasses check
        /// it after the base call.
        /// </summary>
        protected Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO.FileInfoExt _fileInfoExt;
        /// <summary>
        /// This has no default set here. Each subclass must assign it, because it selects which
        /// file ExecuteTask fetches.
        /// </summary>
        protected Contracts.BankProtocols.FileExtension _fileExtension;

        // Constants

        protected const string UPLOAD_DTA_URL = "/secure/api/offline-mt/v1/dta";

        public string DocumentType { get; set; }

        public string Language { get; set; }

        public CookieCollection AuthCookies { get; set; }

        public UploadHandler(IValnerelIntraService valnerelIntraService
                        , IHelperManager specificPlatform
                        , IValnerelLogManager valnerelLogger
                        , LogType logType
                        , BatchLogDTO batchLogDto
                        , QuickLinkParams sellazaParams
                        , CookieCollection authCookies)
                        : base(valnerelLogger, logType)
        {
            _specificPlatform = specificPlatform;
            _sellazaParams = sellazaParams;
            _specificPlatform = specificPlatform;
            // Each handler builds its own FileManager from the same platform, intra service and
            // logger.
            _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
            _batchLogDto = batchLogDto;

            AuthCookies = authCookies;
        }
        /// <summary>
        /// Gets a flag if this Session should be disconnected after execution
        /// In Download Sessions this should be set, in Submit Sessions it should be reset
        /// </summary>
        public bool SetSessionInactive
        {
            get { return false; }
        }

        public virtual  async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // When a file is found, this IspContinue result is what the caller gets back.
            ExeResult exeResult = new ExeResult() { Status = ExeStatus.IspContinue };
          
            _fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, _fileExtension);

            if (_fileInfoExt == null)
            {
                // The message uses the enum name of the extension. For Pain001Handler it reads
                // "Cannot locate P001 file".
                exeResult = await processGeneralError(string.Format("Cannot locate {0} file", _fileExtension.ToString()), null);
                return exeResult;
            }
            return exeResult;
        }

        #region Template Methods

        protected abstract Task<ExeResult> processFileUpload(string logGuid, FileInfoExt fileInfoExt);
        #endregion


        #region Utility section

        protected string transformFileBytesForUpload(byte[] fileBytes)
        {
            // The file bytes are zlib-compressed first and then Base64-encoded into a string for
            // the JSON body.
            return Convert.ToBase64String(_specificPlatform.FileCompression.CompressBytesZlib(fileBytes));
        }

        protected byte[] transformDownloadedFileContent(string fileContent)
        {
            // Convert.FromBase64String throws FormatException if the text is not valid Base64.
            // Otherwise the decoded bytes are decompressed by the platform.
            byte[] fileBytes = Convert.FromBase64String(fileContent);
            return _specificPlatform.FileCompression.DecompressBytes(fileBytes);
        }

        #endregion

    }
}
