/*
 * Downloads the LSVESR session content for a contract and stores it as a confirmed response file,
 * reporting the outcome as an ExeStatus. It always asks for session type LSVESR without download
 * parameters, whatever type the batch item holds, and passes the data through SetCRLF before
 * writing. A null response is fatal with code 99 and bank code 5000 continues. Any other non-zero
 * bank code is fatal, a failed write terminates with 1097, and success continues.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
	public class LsvPlusEsrDownloadHandler : Downloader, ISessionHandler
	{
		#region Initialization

		public LsvPlusEsrDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, SellazaEbankingParams ebankingParams) :
			base(specificPlatform, valnerelIntra, valnerelLogger, logType, ebankingParams)
		{
		}

		#endregion

		#region Methods

		[SuppressMessage("Style", "IDE0037:Member name can be simplified", Justification = "<Pending>")]
		public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
		{
			var retVal = new ExeResult();

			const SessionTypeDTO SESSION_TYPE = SessionTypeDTO.LSVESR;

			// No download parameters are passed, unlike the MT940 handler.
			var downloadResponse = await DownloadTask(logGuid, SESSION_TYPE, false, null).ConfigureAwait(continueOnCapturedContext: false);
			if (downloadResponse == null || downloadResponse.Result == null)
			{
				retVal.Result.ResultCode = 99;
				retVal.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Message = \"Unespected result in LsvPlusEsrDownloadHandler.ExecuteTask\"";
				retVal.Status = ExeStatus.IspFatalError;
				return retVal;
			}

			// The bank's code and description are copied before the status is chosen, so the
			// caller sees them even in the 5000 continue case.
			retVal.Result.ResultCode = downloadResponse.Result.ResultCode;
			retVal.Result.ResultDescription = downloadResponse.Result.ResultDescription;
			if (downloadResponse.Result.ResultCode != 0)
			{
				if (downloadResponse.Result.ResultCode == 5000)
				{
					retVal.Status = ExeStatus.IspContinue;
				}
				else
				{
					retVal.Status = ExeStatus.IspFatalError;
				}

				return retVal;
			}

			downloadResponse.Data = SetCRLF(downloadResponse.Data);

			var file4DownloadedContent = await FileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.ResponseFile);

			// On a failed write the method returns before the confirmation step, so the file is
			// not confirmed.
			var isAppended = await FileManager.AppendLineTask(file4DownloadedContent.FullFilePath, downloadResponse.Data);
			if (!isAppended)
			{
				retVal.Result.ResultCode = 1097; //File cannot be written.
				retVal.Result.ResultDescription = $"LogGuid = \"{logGuid}\" Cannot write in FullFilePath = \"{file4DownloadedContent.FullFilePath}\"";
				retVal.Status = ExeStatus.IspTerminate;
				return retVal;
			}

			//Create Lock, Done and move received content into the UpDownload directory as indicator that the file is complete.
			var file4Done = await FileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
			// Confirmation messages are appended to the description but never change the
			// IspContinue status.
			if (!string.IsNullOrEmpty(file4Done.ResultDescription))
			{
				retVal.Result.ResultDescription += $"; {file4Done.ResultDescription}";
			}

			retVal.Status = ExeStatus.IspContinue;
			return retVal;
		}

		public string TransactionId { get; set; }

		#endregion
	}
}
