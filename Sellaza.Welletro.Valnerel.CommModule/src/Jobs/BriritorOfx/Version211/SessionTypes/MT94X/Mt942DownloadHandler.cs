/*
 * Downloads MT942 files for the given accounts over the Briritor OFX session. It is wired the same
 * way as Mt940DownloadHandler: an AccountManager and a FileManager feed an Mt94XDownloader. The
 * differences are the Mt942 file format object and the "AccVM.Ofx" string passed to
 * DownloadFileTask. ExecuteTask runs the download inside the base class's ExecuteHandledTask.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.FileFormat;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.MT94X
{
  public class Mt942DownloadHandler : BriritorBase, ISessionHandler
    {
        private readonly Mt94XDownloader _downloader;
        private readonly IFileFormat _mt942;

        public Mt942DownloadHandler(
            IValnerelIntraService           valnerelIntraService,
            IHelperManager             specificPlatform,
            IValnerelLogManager             valnerelLogger,
            LogType                    logType,
            BriritorOfxParams               briritorOfxParams,
            SessionSharedData          sharedData,
            string                     contractNumber,
            List<AccountInfo>          accounts)
            : base(valnerelIntraService, specificPlatform, valnerelLogger, logType)
        {
            // The contract number, the shared session data and the OFX parameters go only to the
            // account manager.
            var accMgr = new AccountManager(valnerelIntraService, SpecificPlatform, ValnerelLogger, LogType, contractNumber,
                sharedData, briritorOfxParams);
            var fileMgr = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, LogType);
            // Fully qualified so that the Mt942 type from the FileFormat namespace is chosen. This
            // format is the only thing, besides the file name string, that separates this handler
            // from the MT940 one.
            _mt942 = new Jobs.BriritorOfx.Version211.SessionTypes.FileFormat.Mt942();
            _downloader = new Mt94XDownloader(ValnerelLogger, LogType, fileMgr, accMgr, accounts);
        }

        /// <summary>
        /// Execute MT942 session.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // Nothing runs until ExecuteHandledTask invokes the lambda, which captures the call
            // arguments and the format.
            return await ExecuteHandledTask(
              () => _downloader.DownloadFileTask(logGuid, contractDetail, batchLogItem, _mt942, "AccVM.Ofx"),
              "Mt942DownloadHendler.ExecuteTask",
              ValnerelLogger, LogType);
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool SetSessionInactive { get { return false; } }
    }
}
