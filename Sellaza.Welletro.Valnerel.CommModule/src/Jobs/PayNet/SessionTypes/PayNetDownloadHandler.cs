using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.PayNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.PayNetClient;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet.SessionTypes
{
  /// <summary>
  /// Runs one download task: find the shipment in the list, fetch its content, store it as a file,
  /// then confirm receipt to the bank.
  /// </summary>
  public class PayNetDownloadHandler : BaseHandler, ISessionHandler
  {

    private readonly IHelperManager _specificPlatform;
    /// <summary>
    /// The VALNEREL server will be accessed through this service
    /// </summary>
    private readonly IValnerelIntraService _valnerelIntraService;
    private readonly SessionTypeDTO _type;
    private readonly string _languageCode;
    /// <summary>
    /// handles the local file operations
    /// </summary>
    private FileManager _fileManager;

    /// <summary>
    /// Handler für die Download-Transaction
    /// </summary>
    /// <param name="specificPlatform">specific file operation</param>
    /// <param name="valnerelIntraService">VALNEREL Service</param>
    /// <param name="valnerelLogger">specific messages</param>
    /// <param name="logType">category of the messages</param>
    /// <param name="sellazaParams">client-specific conditions</param>
    /// <param name="type">session-type</param>
    /// <param name="payNetContractDto">client contract</param>
    /// <param name="languageCode">language code used for the application (de, en, fr, ro)</param>
    /// <param name="dialogManager">GUI</param>
    /// <param name="batchLogDto">log clients</param>
    public PayNetDownloadHandler(IHelperManager specificPlatform, IValnerelIntraService valnerelIntraService, IValnerelLogManager valnerelLogger, LogType logType, PayNetParams sellazaParams, SessionTypeDTO type, PayNetContractDTO payNetContractDto, string languageCode, DialogManager dialogManager, BatchLogDTO batchLogDto)
      : base(payNetContractDto, batchLogDto, dialogManager, logType, sellazaParams, valnerelLogger)
    {
      _specificPlatform = specificPlatform;
      _valnerelIntraService = valnerelIntraService;
      _type = type;
      _languageCode = languageCode;
      _fileManager = new FileManager(_specificPlatform, valnerelIntraService, valnerelLogger, logType);
    }

    /// <summary>
    /// general process of obtaining the invoices
    /// </summary>
    /// <param name="logGuid">loggid for debuggin</param>
    /// <param name="contractDetail">contract</param>
    /// <param name="batchLogItem">Detail for the log, includes the BankProtocol parameters</param>
    /// <returns></returns>
    public async Task<ExeResult> ExecuteTask(string logGuid, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem)
    {

      ExeResult exeResult = new ExeResult();
      // The result starts as success, and each step below overwrites it only on failure or cancel.
      exeResult.Result.ResultCode = (int)Result.ProcessResult.Successful; // Assume successful task processing.
      exeResult.Status = ExeStatus.IspContinue; // Default is to keep the session open.


      // get general shipment parameter
      string shipmentId = XmlUtil.GetAttributeValue(batchLogItem.Parameter, "PayNetData", "SassionId");
      var shipmentResponse = await GetShipmentData(logGuid, batchLogItem, shipmentId);

      // A cancelled login dialog ends the whole session, not just this task.
      if (shipmentResponse.IsCanceled)
      {
        exeResult.Status = ExeStatus.IspTerminate;
        return exeResult;
      }

      // The session stays open on a failed lookup; only the error code and text are passed on.
      if (shipmentResponse.Result.ResultCode != (int)Result.ProcessResult.Successful)
      {
        exeResult.Result.ResultCode = shipmentResponse.Result.ResultCode;
        exeResult.Result.ResultDescription = shipmentResponse.Result.ResultDescription;
        return exeResult;
      }

      // A shipment ID missing from the bank's list is reported as success with a note, so nothing
      // is downloaded or confirmed.
      if (shipmentResponse.Data == null)
      {
        exeResult.Result.ResultCode = (int)Result.ProcessResult.Successful; // Assume successful task processing.
        exeResult.Result.ResultDescription = $"No data found for shipment ID {shipmentId}";
        return exeResult;
      }

      // get real data
      var downloadResponse = await GetBill(logGuid, batchLogItem, shipmentId);

      if (downloadResponse.IsCanceled)
      {
        exeResult.Status = ExeStatus.IspTerminate;
        return exeResult;
      }

      // The file name is taken from the shipment list entry, not from the download, so the lookup
      // must succeed first.
      if (downloadResponse.Result.ResultCode == (int)Result.ProcessResult.Successful)
      {

        // Generate file name
        string displayFileName = $"{shipmentResponse.Data.DocumentIdentifier.Name}.{shipmentResponse.Data.DocumentIdentifier.Extension}";
        CommModuleFileInfo fileInfo = new CommModuleFileInfo
        {
          FileId = await _valnerelIntraService.CreateEmptyFile(contractDetail.Id, batchLogItem.Id, displayFileName, "recData",
            displayFileName, "recData", shipmentResponse.Data.DocumentIdentifier.Extension, FilePurposeDTO.SELLAZAInput)
        };
        fileInfo.FullFilePath = await _valnerelIntraService.GetFilePath(fileInfo.FileId);

        // The whole content is held in memory as one byte array before being written out.
        Stream fileStream = new MemoryStream(downloadResponse.Data);

        await _fileManager.CopyStreamToLocalStorage(fileStream, fileInfo.FullFilePath, true);

        // nach Download kopieren eines Files Anzeigen zur weiteren Bearbeitung
        Result result = await _fileManager.ConfirmReceivedFile(logGuid, fileInfo);

        // A failed local receipt is returned as is; otherwise the receipt result is overwritten
        // below by the confirmation result.
        exeResult.Result.ResultCode = result.ResultCode;
        exeResult.Result.ResultDescription = result.ResultDescription;
        if (result.ResultCode != (int)Result.ProcessResult.Successful)
        {
          return exeResult;
        }

        // Confirm response
        var confirmResponse = await ConfirmResponse(logGuid, batchLogItem, shipmentId);

        exeResult.Result.ResultCode = confirmResponse.Result.ResultCode;
        exeResult.Result.ResultDescription = confirmResponse.Result.ResultDescription;
        if (confirmResponse.IsCanceled)
        {
          exeResult.Status = ExeStatus.IspTerminate;
        }

      }
      else
      {
        exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
        exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
      }
      return exeResult;
    }

    /// <summary>
    /// excecute the confirmation
    /// </summary>
    private async Task<CommResponse> ConfirmResponse(string logGuid, BatchLogItemDTO batchLogItem, string shipmentId)
    {
      // Confirm response
      CommResponse result = new CommResponse() {Result = new Result() {ResultCode = (int)Result.ProcessResult.Successful}}; // Assume successful task processing
      int loginAtempt = 0;
      string lastErrorMessage = null;
      // Loops until success, cancel or a non-retryable fault; each login fault re-prompts the
      // user.
      while (true)
      {

        try
        {
          var callAuthorization = await GetAuthorization(logGuid, loginAtempt, lastErrorMessage);
          if (callAuthorization == null)
          {
            result.IsCanceled = true;
            break;
          }

          // calling the pay net
          var requestBody = new ShipmentConfirmationMsg
          {
            Authorization = callAuthorization,
            ShipmentID = shipmentId, // Shipment identifier algorithm is [AcquirerNumber].[CreditorReferenceNo].[yyyyymmjjsssss].CCTRANS
          };
          // Confirmation is sent only after the file is stored, so the bank is not told of receipt
          // before the content is saved locally.
          await _client.confirmShipmentReceiptAsync(requestBody);

          // save tht new (or not) password
          if (!string.IsNullOrWhiteSpace(_payNetContractDto.Password))
          {
            _payNetContractDto.Password = _credentials.Password;
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
            await _valnerelIntraService.SaveContract(_payNetContractDto);
          }

          break;
        }
        catch (FaultException<FaultMsg> ex)
        {
          int errorCode;
          // There seems to be an arbitrary number of <ErrorContext> elements in this exception, dependent on the error thrown by the server (callable service).
          // Since there can be an open-ended amount of error codes (and they might change?) there might need to be dynamic saving into the parameter table, something we don't yet do.
          // For now we only try to interpret the first, <ErrorCode>...</ErrorCode>.
          if (!int.TryParse(ex.Detail.ErrorCode, out errorCode))
          {
            result.Result.ResultCode = (int)Result.ProcessResult.Failed;
            result.Result.ResultDescription = "<ErrorCode> Not an integer.";
            break;
          }

          // Code 2150 is retried at most five times; on the sixth it falls to the final branch and
          // is returned as the error.
          if (errorCode == 2150 && loginAtempt < 5) // Wrong username or password
          {
            loginAtempt++;
            _credentials = null;
            lastErrorMessage = ex.Detail.ErrorMessage;
          }

          else if (errorCode == 2300)
          {
            // Code 2300 clears the contract number, which forces the next prompt to ask for user
            // ID as well; there is no retry limit for this code.
            loginAtempt++;
            _credentials = null;
            lastErrorMessage = ex.Detail.ErrorMessage;
            _payNetContractDto.Contract.Number = null;
          }

          else
          {
            // The bank's numeric error code is returned directly as the result code.
            result.Result.ResultCode = errorCode;
            result.Result.ResultDescription = ex.Detail.ErrorMessage;
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// getr the facture as file
    /// </summary>
    /// <param name="logGuid">loggid for debuggin</param>
    /// <param name="batchLogItem">Detail for the log, includes the BankProtocol parameters</param>
    /// <param name="shipmentId">invoice number (received before)</param>
    /// <returns></returns>
    private async Task<CommResponse<Byte[]>> GetBill(string logGuid, BatchLogItemDTO batchLogItem, string shipmentId)
    {
      CommResponse<Byte[]> result = new CommResponse<Byte[]>() {Result = new Result() {ResultCode = (int) Result.ProcessResult.Successful}}; // Assume successful task processing
      int loginAtempt = 0;
      string lastErrorMessage = null;
      while (true)
      {

        try
        {

          var callAuthorization = await GetAuthorization(logGuid, loginAtempt, lastErrorMessage);
          if (callAuthorization == null)
          {
            result.IsCanceled = true;
            break;

          }

          var request = new ShipmentContentMsg
          {
            Authorization = callAuthorization,
            ShipmentID = shipmentId
          };

          var callResult = await _client.getShipmentContentAsync(request);

          // Saving the contract here runs after every successful call, so a long session saves it
          // repeatedly.
          if (!string.IsNullOrWhiteSpace(_payNetContractDto.Password))
          {
            _payNetContractDto.Password = _credentials.Password;
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
            await _valnerelIntraService.SaveContract(_payNetContractDto);
          }

          // Only the content bytes are returned; if the reply holds no content this line throws
          // rather than returning an empty result.
          result.Data = callResult.ShipmentContentMsgReply.Content.Value;
          break;
        }
        catch (FaultException<FaultMsg> ex)
        {
          int errorCode;
          // There seems to be an arbitrary number of <ErrorContext> elements in this exception, dependent on the error thrown by the server (callable service).
          // Since there can be an open-ended amount of error codes (and they might change?) there might need to be dynamic saving into the parameter table,
          // something we don't yet do. For now we only try to interpret the first, <ErrorCode>...</ErrorCode>.
          if (!int.TryParse(ex.Detail.ErrorCode, out errorCode))
          {
            result.Result.ResultCode = (int)Result.ProcessResult.Failed;
            result.Result.ResultDescription = "<ErrorCode> Not an integer.";
            break;
          }

          if (errorCode == 2150 && loginAtempt < 5 )// Wrong username or password
          {
            loginAtempt++;
            _credentials = null;
            lastErrorMessage = ex.Detail.ErrorMessage;
          }

          else if (errorCode == 2300 )
          {
            loginAtempt++;
            _credentials = null;
            lastErrorMessage = ex.Detail.ErrorMessage;
            _payNetContractDto.Contract.Number = null;
          }

          else
          {
            result.Result.ResultCode = errorCode;
            result.Result.ResultDescription = ex.Detail.ErrorMessage;
            break;
          }
        }
      }

      return (result);
    }

    /// <summary>
    /// get the parameter of the invoice
    /// </summary>
    /// <param name="logGuid">loggid for debuggin</param>
    /// <param name="batchLogItem">Detail for the log, includes the BankProtocol parameters</param>
    /// <param name="shipmentId">invoice number (received before)</param>
    /// <returns></returns>
    private async Task<CommResponse<ShipmentListMsgReplyShipment>> GetShipmentData(string logGuid, BatchLogItemDTO batchLogItem, string shipmentId)
    {
      CommResponse<ShipmentListMsgReplyShipment> result = new CommResponse<ShipmentListMsgReplyShipment>() {Result = new Result() {ResultCode = (int) Result.ProcessResult.Successful}}; // Assume successful task processing

      int loginAtempt = 0;
      string lastErrorMessage = null;
      // Paging starts at 1, the index of the first shipment on the server.
      UInt32 fromIndex = 1; // Index of shipment to start retrieving from. (First shipment has index 1). 
      while (true)
      {
        try
        {
          var callAuthorization = await GetAuthorization(logGuid, loginAtempt, lastErrorMessage);
          if (callAuthorization == null)
          {
            result.IsCanceled = true;
            break;
          }

          var request = new ShipmentListMsg
          {
            Authorization = callAuthorization,
            fromEntry = fromIndex, // Index of shipment to start retrieving from. (First shipment has index 1). 
            maxEntries = 100, // Maximum number of shipments to retrieve in one go. Max value is 100
          };
          var callResult = await _client.getShipmentListAsync(request);

          if (!string.IsNullOrWhiteSpace(_payNetContractDto.Password))
          {
            _payNetContractDto.Password = _credentials.Password;
            await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\"  Call ValnerelIntraService.SaveContractExt", logGuid);
            await _valnerelIntraService.SaveContract(_payNetContractDto);
          }

          // The list is scanned page by page, and the first entry whose ID matches exactly ends
          // the search.
          if (callResult.ShipmentListMsgReply.entriesFound > 0)
          {
            var start = callResult.ShipmentListMsgReply.Shipment.FirstOrDefault(s => s.ShipmentID == shipmentId);
            if (start != null)
            {
              result.Data = start;
              break;
            }

          }
          // A page with fewer than 100 entries is taken as the last one; e.g. 250 shipments are
          // read as 1–100, 101–200, then 201–250, which stops the loop.
          if (callResult.ShipmentListMsgReply.entriesFound < 100)
            break;
          // Reaching here means a full page without a match, so the next request starts 100
          // entries later.
          fromIndex += 100;
        }
        catch (FaultException<FaultMsg> ex)
        {
          int errorCode;
          // There seems to be an arbitrary number of <ErrorContext> elements in this exception, dependent on the error thrown by the server (callable service).
          // Since there can be an open-ended amount of error codes (and they might change?) there might need to be dynamic saving into the parameter table, something we don't yet do.
          // For now we only try to interpret the first, <ErrorCode>...</ErrorCode>.
          if (!int.TryParse(ex.Detail.ErrorCode, out errorCode))
          {
            result.Result.ResultCode = (int)Result.ProcessResult.Failed;
            result.Result.ResultDescription = "<ErrorCode> Not an integer.";
            break;
          }

          // Same retry rules as in ConfirmResponse; a re-login restarts from the current page, not
          // from the first one.
          if (errorCode == 2150 && loginAtempt < 5)
          {// Wrong username or password
            loginAtempt++;
            _credentials = null;
            lastErrorMessage = ex.Detail.ErrorMessage;
          }
          else if (errorCode == 2300)
          {
            loginAtempt++;
            _credentials = null;
            lastErrorMessage = ex.Detail.ErrorMessage;
            _payNetContractDto.Contract.Number = null;
          }

          else
          {
            result.Result.ResultCode = errorCode;
            result.Result.ResultDescription = ex.Detail.ErrorMessage;
            break;
          }
        }
      }
      return result;
    }

    public bool SetSessionInactive { get; private set; }

  }
}
