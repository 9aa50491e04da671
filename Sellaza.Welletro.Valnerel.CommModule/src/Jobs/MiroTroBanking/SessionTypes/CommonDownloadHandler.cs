/*
 * Downloads one batch item's data through the inherited Downloader and saves it as a file of
 * downloaded content. ExecuteTask makes an ExeResult from the outcome: a missing response is
 * fatal, a non-zero bank code ends the item without a file, and code zero leads to the data being
 * written, confirmed and continued.
 */
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
    public class CommonDownloadHandler : Downloader, ISessionHandler
	{
        public CommonDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra,
            IValnerelLogManager valnerelLogger, LogType logType, SellazaEbankingParams ebankingParams ) : base(specificPlatform, valnerelIntra, valnerelLogger, logType, ebankingParams)
        {
        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail,  BatchLogItemDTO batchLogItem)
        {
            ExeResult exeResult = new ExeResult();
            // No download parameters are used: the flag is false and the parameter object is null.
            CommResponse downloadResponse = await DownloadTask(logGuid, batchLogItem.Type, false, null);
            // DownloadTask turns exceptions into result code -1 and so hands back a response, but
            // a null response or null Result is still handled as a fatal error with code 99.
            if (downloadResponse == null || downloadResponse.Result == null)
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Message = \"Unespected result in CommonSessionType.DownloadFileTask\"";
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }
            exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
            if (downloadResponse.Result.ResultCode != 0)
            {
                // Code 5000 is set by the parser when a message or document list has nothing in
                // it, so it maps to IspContinue. Every other non-zero code, such as -1 from an
                // exception, maps to IspTerminate. In both cases no file is written.
                exeResult.Status = downloadResponse.Result.ResultCode == 5000 ? ExeStatus.IspContinue : ExeStatus.IspTerminate;
                return exeResult;
            }
            CommModuleFileInfo file4DownloadedContent = await FileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.EbankingDownloadedCommonType);
            // Writes the whole downloaded text with one AppendLineTask call. A false return gives
            // code 1097 and ends the item before the file is confirmed.
            if (!await  FileManager.AppendLineTask(file4DownloadedContent.FullFilePath, downloadResponse.Data))
            {
                exeResult.Result.ResultCode = 1097;
                exeResult.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Cannot write in FullFilePath = \"{file4DownloadedContent.FullFilePath}\"";
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;
            }
            Result addResult = await FileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
            // ExeResult keeps the bank's description and adds any text from the confirm step after
            // "; ".
            if (!string.IsNullOrEmpty(addResult.ResultDescription))
                exeResult.Result.ResultDescription += "; " + addResult.ResultDescription;
            exeResult.Status = ExeStatus.IspContinue;
            return exeResult;
        }
        public string TransactionId { get; set; }
    }
}
