/*
 * Downloads ESR data through the Downloader base class and stores it as a clearing file for the
 * batch log item. ExecuteTask can take override parameters from a local config file, calls
 * DownloadTask, and maps the outcome to a status. A missing response is fatal, code 5000
 * continues, and any other non-zero code is fatal. A successful download has its line endings
 * normalized, is written to a new file and is confirmed.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
    public class EsrDownloadHandler : Downloader, ISessionHandler
    {
        public EsrDownloadHandler(
            IHelperManager specificPlatform,
            IValnerelIntraService valnerelIntra,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            SellazaEbankingParams ebankingParams
        )
            : base(specificPlatform, valnerelIntra, valnerelLogger, logType, ebankingParams)
        {

        }

        public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
        {
            ExeResult exeResult = new ExeResult();
            // A non-null parameter set is the only sign that overrides are on; DownloadTask
            // receives both the flag and the parameters.
            DownloadParameter downloadParameter = GetEsrDownloadParameter();
            bool isParameterOverwritten = downloadParameter != null;

            CommResponse downloadResponse = await DownloadTask(logGuid, batchLogItem.Type, isParameterOverwritten, downloadParameter);

            if (downloadResponse == null || downloadResponse.Result == null)
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Message = \"Unespected result in EsrDownloadHandler.ExecuteTask\"",
                    logGuid
                );
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }

            exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
            if (downloadResponse.Result.ResultCode != 0)
            {
                // 5000 is the only non-zero download code treated as non-fatal; its code and
                // description are passed through unchanged.
                if (downloadResponse.Result.ResultCode == 5000)
                {
                    exeResult.Status = ExeStatus.IspContinue;
                }
                else
                {
                    exeResult.Status = ExeStatus.IspFatalError;
                }
                return exeResult;
            }

            // Line endings are normalized before writing, and the file is created only after a
            // successful download, so a failed download creates no file.
            downloadResponse.Data = SetCRLF(downloadResponse.Data);
            CommModuleFileInfo fileInfo = await FileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.Clearing);
            // A failed write ends with 1097 and IspTerminate, and the file is not confirmed.
            if (!await FileManager.AppendLineTask(fileInfo.FullFilePath, downloadResponse.Data))
            {
                exeResult.Result.ResultCode = 1097;
                exeResult.Result.ResultDescription = string.Format(
                    "LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"",
                    logGuid,
                    fileInfo.FullFilePath
                );
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;
            }

            // Confirmation never changes the code or the status; any description it returns is
            // appended after a semicolon.
            Result confirmResult = await FileManager.ConfirmReceivedFile(logGuid, fileInfo);
            if (!string.IsNullOrEmpty(confirmResult.ResultDescription))
            {
                exeResult.Result.ResultDescription += "; " + confirmResult.ResultDescription;
            }

            exeResult.Status = ExeStatus.IspContinue;

            return exeResult;
        }

        /// <summary>
        /// Returns null unless OverwriteParameters is Y in either case, since the value is
        /// upper-cased. With overrides on, the type defaults to newESR, the end date is read from
        /// key ESREndData, and both dates default to empty. UseStartEndDate is set true even when
        /// the dates stay empty.
        /// </summary>
        private DownloadParameter GetEsrDownloadParameter()
        {
            DownloadParameter downloadParameter = null;
            if (SpecificPlatform.ConfigManager.GetProfileValue("Melbetra", "OverwriteParameters", "N", ".\\isclnt.config.txt").ToUpper() == "Y")
            {
                downloadParameter = new DownloadParameter();
                downloadParameter.TypeValue = SpecificPlatform.ConfigManager.GetProfileValue("Melbetra", "ESRDataType", "newESR", ".\\isclnt.config.txt");
                downloadParameter.StartDate = SpecificPlatform.ConfigManager.GetProfileValue("Melbetra", "ESRStartDate", string.Empty, ".\\isclnt.config.txt");
                downloadParameter.EndDate = SpecificPlatform.ConfigManager.GetProfileValue("Melbetra", "ESREndData", string.Empty, ".\\isclnt.config.txt");
                downloadParameter.UseStartEndDate = true;
            }
            return downloadParameter;
        }

        public string TransactionId { get; set; }
    }
}
