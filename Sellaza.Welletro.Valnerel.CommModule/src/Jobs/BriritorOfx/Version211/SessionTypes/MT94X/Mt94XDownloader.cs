/*
 * Runs one download session. For each configured account it fetches transactions and keeps the
 * accounts that returned any. It renders those with the format handler passed in, then writes and
 * confirms the text as a received file. It then renders the same statements as OFX and writes and
 * confirms a second file. The ExeResult status tells apart a fatal error, no data, termination on
 * a file error and normal continuation; failures in the OFX step only add to the description.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.FileFormat;
using Sellaza.Welletro.Valnerel.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.MT94X
{
    public class Mt94XDownloader
    {
        #region "Private Properties and Constructor"
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly FileManager _fileManager;
        private readonly AccountManager _accountManager;
        private List<AccountInfo> _accounts;
        /// <summary>
        /// Formatter for the OFX copy, set in the constructor whatever handler DownloadFileTask
        /// receives.
        /// </summary>
        private IFileFormat _ofxFormat = null;


        /// <summary>
        /// A null account list throws; the other dependencies are stored without checks.
        /// </summary>
        public Mt94XDownloader(IValnerelLogManager valnerelLogger, LogType logType, FileManager fileManager, AccountManager accountManager, List<AccountInfo> accounts)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _fileManager = fileManager;
            _accountManager = accountManager;
            if (accounts == null)
                throw new Exception("Account list is NULL!");
            _ofxFormat = new Ofx(valnerelLogger, logType);
            _accounts = accounts;
        }
        #endregion
        public async Task<ExeResult> DownloadFileTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem, IFileFormat fileFormatHandler, string ofxFileName)

        {
            // A full success returns this continue status with code 0 unchanged, apart from
            // confirmation messages added to the description.
            ExeResult exeResult = new ExeResult();
            exeResult.Status = ExeStatus.IspContinue;
            exeResult.Result.ResultCode = 0;

            List<AccountStatementResult> accountStatements = new List<AccountStatementResult>();
            int processErrorsNo = 0;
            StringBuilder processErrorsStringBuilder = new StringBuilder();

            // Accounts are queried one after another. A failing account is logged, counted and its
            // message collected, and the loop moves on to the next.
            foreach (AccountInfo account in _accounts)
            {
                AccountStatementResult accountStatementResult = await _accountManager.GetTransactions(batchLogItem.Type, account.BankAcctInfo.BankAcctFrom.AcctId, account.BankAcctInfo.BankAcctFrom.BankId);
                if (accountStatementResult.Result.ResultCode != 0)
                {
                    processErrorsNo++;
                    string errorMsg = string.Format("GetTransactions failed for AcctId = \"{0}\" BankId = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"", account.BankAcctInfo.BankAcctFrom.AcctId, account.BankAcctInfo.BankAcctFrom.BankId, accountStatementResult.Result.ResultCode, accountStatementResult.Result.ResultDescription);
                    await _valnerelLogger.ErrorTask(_logType, errorMsg);
                    processErrorsStringBuilder.AppendLine(errorMsg);
                    continue;
                }
                // An account is kept when at least one statement response has a non-empty
                // transaction list; the format handler checks those responses' status codes later.
                if (accountStatementResult.OfxAccountStatementResponse != null &&
                    accountStatementResult.OfxAccountStatementResponse.BankMsgsRsV1 != null &&
                    accountStatementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList != null &&
                    accountStatementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList.Exists(s => s.StmtRs != null && s.StmtRs.BankTranList != null && s.StmtRs.BankTranList.StmtTrn != null && s.StmtRs.BankTranList.StmtTrn.Count > 0) == true)
                    accountStatements.Add(accountStatementResult);
                else
                    await _valnerelLogger.InfoTask(_logType, "No transactions for  AcctId = \"{0}\" BankId = \"{1}\"", account.BankAcctInfo.BankAcctFrom.AcctId, account.BankAcctInfo.BankAcctFrom.BankId);


            }

            // Collected errors become the result only when no account produced data; when some
            // succeeded, the others' failures appear only in the log. Example: one failing and two
            // empty accounts give code 99 and a fatal error, and three empty accounts give code 1
            // and no more data.
            if (accountStatements.Count <= 0 && processErrorsNo > 0)
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = processErrorsStringBuilder.ToString();
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;

            }

            if (accountStatements.Count <= 0)
            {
                exeResult.Result.ResultCode = 1;
                exeResult.Result.ResultDescription = string.Format("No data.");
                exeResult.Status = ExeStatus.IspNoMoreData;
                return exeResult;
            }

            // Empty text means the handler dropped every statement, for example because all had a
            // status other than "0", and is treated as fatal.
            string fileContent = await fileFormatHandler.GetContent(accountStatements);
            if (string.IsNullOrEmpty(fileContent))
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = string.Format("Not possible to create content from AccountStatementResult for the session type {0}", batchLogItem.Type);
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;

            }
            // Failure to create or write the main file ends the session with terminate status,
            // code 99 and a fatal log entry.
            CommModuleFileInfo file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.RECEIVED);
            if (file4DownloadedContent == null)
            {
                var errorMsg = string.Format("Not possible to create empty file for downloaded content - session type {0}", batchLogItem.Type);
                await _valnerelLogger.FatalTask(_logType, errorMsg);
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = errorMsg;
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;

            }
            if (!await _fileManager.AppendLineTask(file4DownloadedContent.FullFilePath, fileContent))
            {
                var errorMsg = string.Format("Cannot write in FullFilePath = \"{0}\"", file4DownloadedContent.FullFilePath);
                await _valnerelLogger.FatalTask(_logType, errorMsg);
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = errorMsg;
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;
            }
            // Confirmation problems don't fail the session; their text is appended after "; ".
            Result confirmResult = await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
            if (!string.IsNullOrEmpty(confirmResult.ResultDescription))
            {
                exeResult.Result.ResultDescription = exeResult.Result.ResultDescription + "; " + confirmResult.ResultDescription;
            }
            // The main file is already written and confirmed at this point. Each OFX failure
            // therefore returns with the continue status and code 0, only adding text to the
            // description.
            string ofxFormatFileContent = await _ofxFormat.GetContent(accountStatements);
            if (string.IsNullOrEmpty(ofxFormatFileContent))
            {
                exeResult.Result.ResultDescription += "Not possible to convert into OFX format";
                return exeResult;

            }
            // The OFX copy gets the given file name, a fixed type string and fixed directories,
            // and is linked to the same contract and batch item.
            CommModuleFileInfo ofxFile4DownloadedContent = await _fileManager.CreateFile4DownloadedContenTask(
                                                                                                                ofxFileName,
                                                                                                                "OFX.STMTS",
                                                                                                                "c:\\recData\\",
                                                                                                                "c:\\recData\\",
                                                                                                                contractDetail.Id,
                                                                                                                batchLogItem.Id,
                                                                                                                FilePurposeDTO.RECEIVED);
            if (ofxFile4DownloadedContent == null)
            {
                var errorMsg = string.Format("Not possible to create empty file for ofx formatted content - session type {0}", batchLogItem.Type);
                await _valnerelLogger.FatalTask(_logType, errorMsg);
                exeResult.Result.ResultDescription += "Not possible to create empty file for ofx formatted content";
                return exeResult;


            }
            if (!await _fileManager.AppendLineTask(ofxFile4DownloadedContent.FullFilePath, ofxFormatFileContent))
            {
                var errorMsg = string.Format("Cannot write Ofx formatted content in FullFilePath = \"{0}\"", ofxFile4DownloadedContent.FullFilePath);
                await _valnerelLogger.FatalTask(_logType, errorMsg);
                exeResult.Result.ResultDescription += errorMsg;
                return exeResult;
            }

            confirmResult = await _fileManager.ConfirmReceivedFile(logGuid, ofxFile4DownloadedContent);
            if (!string.IsNullOrEmpty(confirmResult.ResultDescription))
            {
                exeResult.Result.ResultDescription = exeResult.Result.ResultDescription + "; " + confirmResult.ResultDescription;
            }

            return exeResult;
        }
    }
}
