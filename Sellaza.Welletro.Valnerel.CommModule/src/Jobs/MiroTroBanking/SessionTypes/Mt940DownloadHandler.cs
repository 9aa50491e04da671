/*
 * Downloads MT940 content for a batch item and stores it unchanged as a confirmed response file,
 * reporting the outcome as an ExeStatus. The session type comes from the batch item, and the
 * download parameters come from its mt940datatype element. The value attribute picks new, all or
 * old; only for all or old are start and end dates read, and a date range is switched on when both
 * are valid. Results map as in the LSVESR handler: 99 fatal on a null response, 5000 continue,
 * other non-zero codes fatal, 1097 terminate on a failed write.
 */
#nullable enable

using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using static System.FormattableString;
using static Sellaza.Welletro.Valnerel.CommModule.Common.Util.XmlUtil;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
	public class Mt940DownloadHandler : Downloader, ISessionHandler
	{
		#region Initialization

		public Mt940DownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, SellazaEbankingParams ebankingParams)
			: base(specificPlatform, valnerelIntra, valnerelLogger, logType, ebankingParams)
		{
		}

		#endregion

		#region Methods

		public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
		{
			var retVal = new ExeResult();

			var downloadParameter = GetMt940DownloadParameter(batchLogItem);
			// useDownloadParameters is always true here; whether the range is used rests on
			// UseStartEndDate alone.
			var downloadResponse = await DownloadTask(logGuid, batchLogItem.Type, useDownloadParameters: true, downloadParameter).ConfigureAwait(continueOnCapturedContext: false);
			if (downloadResponse == null || downloadResponse.Result == null)
			{
				retVal.Result.ResultCode = 99;
				retVal.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Message = \"DownloadResponse is NULL in Mt940DownloadHandler.ExecuteTask\"";
				retVal.Status = ExeStatus.IspFatalError;
				return retVal;
			}

			retVal.Result.ResultCode = downloadResponse.Result.ResultCode;
			retVal.Result.ResultDescription = downloadResponse.Result.ResultDescription;
			if (downloadResponse.Result.ResultCode != 0)
			{
				// 5000 continues the batch; every other non-zero code is fatal, with the bank's
				// code and description kept.
				retVal.Status = downloadResponse.Result.ResultCode == 5000 ? ExeStatus.IspContinue : ExeStatus.IspFatalError;
				return retVal;
			}

			//Write downloaded content into a directory specific for the contract with a filename representing the order_number
			var file4DownloadedContent =
				await FileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.ResponseFile).ConfigureAwait(continueOnCapturedContext: false);

			var isAppended = await FileManager.AppendLineTask(file4DownloadedContent.FullFilePath, downloadResponse.Data);
			if (!isAppended)
			{
				retVal.Result.ResultCode = 1097; //File cannot be written.
				retVal.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Cannot write in FullFilePath = \"{file4DownloadedContent.FullFilePath}\"";
				retVal.Status = ExeStatus.IspTerminate;
				return retVal;
			}

			//Create Lock, Done and move received content into the UpDownload directory as indicator that the file is complete.
			var file4Done = await FileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent).ConfigureAwait(continueOnCapturedContext: false);
			// Confirmation messages only extend the description; the status stays IspContinue.
			if (!string.IsNullOrEmpty(file4Done.ResultDescription))
			{
				retVal.Result.ResultDescription += $"; {file4Done.ResultDescription}";
			}

			retVal.Status = ExeStatus.IspContinue;
			return retVal;
		}

		/// <summary>
		/// Never fails: missing or unreadable input falls back to a parameter set with
		/// UseStartEndDate false.
		/// </summary>
		private DownloadParameter GetMt940DownloadParameter(BatchLogItemDTO batchLogItem)
		{
			var downloadParameter = new DownloadParameter();
			downloadParameter.UseStartEndDate = false;
			downloadParameter.StartDate = string.Empty;
			downloadParameter.EndDate = string.Empty;

			downloadParameter.TypeValue = GetAttributeValue(batchLogItem.Parameter, "mt940datatype", "value", "new");
			// The comparison is exact, so e.g. ALL or an empty value becomes new and returns with
			// empty dates.
			if (downloadParameter.TypeValue != "all" && downloadParameter.TypeValue != "old")
			{
				downloadParameter.TypeValue = "new";
				return downloadParameter;
			}

			downloadParameter.StartDate = GetAttributeValue(batchLogItem.Parameter, "mt940datatype", "startdate", string.Empty);
			downloadParameter.EndDate = GetAttributeValue(batchLogItem.Parameter, "mt940datatype", "enddate", string.Empty);

			// On every early return below, the dates read stay in StartDate and EndDate; only
			// UseStartEndDate is false.
			if (string.IsNullOrEmpty(downloadParameter.StartDate) || string.IsNullOrEmpty(downloadParameter.EndDate))
			{
				downloadParameter.UseStartEndDate = false;
				return downloadParameter;
			}

			const string FORMAT = "dd.MM.yyyy";
			const int YEAR_FROM = 2000;
			const int YEAR_TO = 2050;
			// E.g. 01.02.2024 passes; 1.2.2024 or 2024-02-01 fail the exact dd.MM.yyyy format;
			// 31.12.1999 parses but fails the 2000 to 2050 year check.
			if (!DateTime.TryParseExact(downloadParameter.StartDate, FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime result))
			{
				downloadParameter.UseStartEndDate = false;
				return downloadParameter;
			}

			if ((result.Year < YEAR_FROM) || (result.Year > YEAR_TO))
			{
				downloadParameter.UseStartEndDate = false;
				return downloadParameter;
			}

			// result is reused for the end date, which must pass the same format and year checks.
			if (!DateTime.TryParseExact(downloadParameter.EndDate, FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
			{
				downloadParameter.UseStartEndDate = false;
				return downloadParameter;
			}

			if ((result.Year < YEAR_FROM) || (result.Year > YEAR_TO))
			{
				downloadParameter.UseStartEndDate = false;
				return downloadParameter;
			}

			downloadParameter.UseStartEndDate = true;
			return downloadParameter;
		}

		public string TransactionId { get; set; }

		#endregion
	}
}
