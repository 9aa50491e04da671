/*
 * Downloads MT940 account statement files for the given accounts over the Briritor OFX session.
 * The constructor builds an AccountManager and a FileManager from the injected services. It hands
 * both to an Mt94XDownloader, together with the account list and the Mt940 file format.
 * ExecuteTask then runs that downloader's DownloadFileTask inside the base class's
 * ExecuteHandledTask, so the download happens under that wrapper and its logging.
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
  public class Mt940DownloadHandler : BriritorBase, ISessionHandler
    {
        private readonly Mt94XDownloader _downloader;
        private readonly IFileFormat _mt940;

        public Mt940DownloadHandler(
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
            // Only the account manager receives the contract number, the shared session data and
            // the OFX parameters.
            var accMgr = new AccountManager(valnerelIntraService, 
                                            SpecificPlatform, 
                                            ValnerelLogger, 
                                            LogType, 
                                            contractNumber,
                                            sharedData, 
                                            briritorOfxParams);

            var fileMgr = new FileManager(specificPlatform, 
                                            valnerelIntraService, 
                                            valnerelLogger, 
                                            logType);
            // Fully qualified so that the Mt940 type from the FileFormat namespace is used. It is
            // the format object handed to every DownloadFileTask call of this handler.
            _mt940 = new Jobs.BriritorOfx.Version211.SessionTypes.FileFormat.Mt940();
            // The account list is handed to the downloader, and this handler keeps no other
            // reference to it.
            _downloader = new Mt94XDownloader(ValnerelLogger, LogType, fileMgr, accMgr, accounts);
        }

        /// <summary>
        /// Execute MT940 session.
        /// </summary>
        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            // The lambda captures the call arguments, so the download starts only when
            // ExecuteHandledTask invokes it. "AccStmts.Ofx" is passed to DownloadFileTask
            // unchanged.
            return await ExecuteHandledTask(
              () => _downloader.DownloadFileTask(logGuid, contractDetail, batchLogItem, _mt940, "AccStmts.Ofx"),
              "Mt940DownloadHandler.ExecuteTask",
              ValnerelLogger, LogType);
        }

        /// <summary>
        /// This handler returns false in every case.
        /// </summary>
        public bool SetSessionInactive {get { return false; } }
    }
}
