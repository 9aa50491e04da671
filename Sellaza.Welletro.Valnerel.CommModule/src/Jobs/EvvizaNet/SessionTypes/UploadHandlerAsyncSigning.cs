/*
 * Signs an uploaded payment file by photo TAN, showing the scan dialog while the bank is polled
 * for the outcome at the same time. SignPaymentTask parses the signing response, starts the poll
 * on its first link, then waits for the user's dialog result. A failed or cancelled scan sets the
 * dialog manager's QuitPooling flag, the shared state that stops the poll loop. The poll's result
 * is awaited afterwards and is replaced by the dialog's outcome only when the scan gave no result
 * or both failed.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using XHelper.ServiceContracts.Data;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.SessionTypes
{
  public class UploadHandlerAsyncSigning : BaseUploadHandler, ISessionHandler
  {
    public UploadHandlerAsyncSigning(
        IValnerelIntraService valnerelIntraService,
        IHelperManager specificPlatform,
        IValnerelLogManager valnerelLogger,
        LogType logType,
        BatchLogDTO batchLogDto,
        EvvizaParams sellazaParams,
        EvvizaLoginResult loginResult,
        DialogManager dialogManager
        )
      : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, batchLogDto, sellazaParams, loginResult, dialogManager)
    {
    }

    #region async signing

    /// <summary>
    /// evvizaResponse must hold a PaymentFileSigning whose first link is the poll URL; the scan dialog
    /// and the poll run at the same time.
    /// </summary>
    public override async Task<EvvizaDataResult<PaymentFileSigningBase>> SignPaymentTask(string logGuid, string authType, string evvizaResponse, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItemDto, ContractDetailDTO contractDetailDto)
    {
      var res_ = new EvvizaDataResult<PaymentFileSigningBase>();
      PaymentFileSigning signFile_;
      try
      {
        signFile_ = JsonConvert.DeserializeObject<PaymentFileSigning>(evvizaResponse);
      }
      catch (Exception exc)
      {
        initFailedEvvizaResult(res_, ExeStatus.IspFatalError,
          $"Exception in UploadHandlerAsyncSigning.SignPaymentTask: {res_.ExeResult.ToString()}");
        await _valnerelLogger.FatalExceptionTask(_logType, exc, "Exception in UploadHandlerAsyncSigning.SignPaymentTask");
        return res_;
      }

      await _valnerelLogger.DebugTask(_logType, "SignPayment - Start async pooling thread ");
      // Not awaited, so the GET runs alongside the dialog and its task is awaited only after the
      // dialog returns; a missing link array or first element throws here, outside the try.
      var asyncPool_ = poolForSigningSession(logGuid, signFile_.link[0].href);
      var eCodeRes = await _evvizaNetDialogManager.GetPhotoTanSignatureResponse(signFile_.transactionId,
        "PhotoTan2.000.png", contractDetailDto, batchLogItemDto);
      // When the dialog was not closed in the background, a null or non-continue scan result sets
      // QuitPooling, which ends the retry loop at its next check.
      if (!_evvizaNetDialogManager.BackgroundCloseDialog) {
        _evvizaNetDialogManager.QuitPooling = eCodeRes == null || eCodeRes.ExeResult.Status != ExeStatus.IspContinue;
        if (eCodeRes == null) {
          await _valnerelLogger.FatalTask(_logType, "Not possible to scan QR-code", new object[] { logGuid });
        } else if (eCodeRes.ExeResult.Status != ExeStatus.IspContinue) {
          await _valnerelLogger.DebugTask(_logType, "QR-code scan has been cancelled by the user.", new[] { logGuid });
        }
      }

      // The poll's result is the default outcome: a poll that reached 200 stays IspContinue even
      // if the dialog reported a cancel, because the override below needs both to have failed.
      res_ = await asyncPool_;
      await _valnerelLogger.DebugTask(_logType, "SignPayment - Awaited async pooling thread");
      if (eCodeRes == null) {
        initFailedEvvizaResult(res_, ExeStatus.IspFatalError, "Not possible to scan QR-code.Error!");
      } else if (eCodeRes.ExeResult.Status != ExeStatus.IspContinue && res_.ExeResult.Status != ExeStatus.IspContinue) {
        res_.ExeResult = eCodeRes.ExeResult;
      }

      {
        await _valnerelLogger.DebugTask(_logType, "Exit UploadHandlerAsyncSigning.SignPaymentTask {0}",
          res_.ExeResult.ToString());
      }
      return res_;
    }

    /// <summary>
    /// Treats only 200 OK and 204 No Content as success; every other status, redirects included, is
    /// an error.
    /// </summary>
    protected bool isResponsePositive(HttpStatusCode returnStatusCode)
    {
      return returnStatusCode == HttpStatusCode.OK || returnStatusCode == HttpStatusCode.NoContent;
    }

    protected async Task<EvvizaDataResult<PaymentFileSigningBase>> poolForSigningSession(string logGuid, string poolLink)
    {
      var res = new EvvizaDataResult<PaymentFileSigningBase>();
      // One request object is reused for every poll; 1000 is the value passed as its timeout
      // argument.
      var syncPool_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.Get, poolLink, 1000, string.Empty, _sellazaParams);
      var webResponse_ = await _specificPlatform.HttpWebRequest.Get(syncPool_);
      res.Response = webResponse_.XmlData;
      try {
        if (webResponse_.StatusCode != HttpStatusCode.OK && webResponse_.StatusCode != HttpStatusCode.NoContent) {
          var evvizaResponse_ = JsonConvert.DeserializeObject<EvvizaResponse>(webResponse_.XmlData);
          // The error body's id must parse as an integer; a non-numeric id throws and ends in the
          // catch below as a fatal result.
          var errorCode = int.Parse(evvizaResponse_.id);
          if (errorCode == 10026) {
            // Only error id 10026 keeps polling, once per second, until a 200 or 204 arrives, the
            // id changes, or QuitPooling is set. Example: a first reply of 10026, then 10026, then
            // 204 gives two retries, closes the dialog and goes on to link parsing.
            while (errorCode == 10026 && !_evvizaNetDialogManager.QuitPooling) {
              // Waits for the delay without blocking the current thread.
              await Task.Delay(1000);
              webResponse_ = await _specificPlatform.HttpWebRequest.Get(syncPool_);
              res.Response = webResponse_.XmlData;
              if (isResponsePositive(webResponse_.StatusCode)) {
                await _evvizaNetDialogManager.CloseModalDialog(string.Empty);
                break;
              }
              evvizaResponse_ = JsonConvert.DeserializeObject<EvvizaResponse>(webResponse_.XmlData);
              errorCode = int.Parse(evvizaResponse_.id);

            }
          }
        }
      } catch (Exception exc) {
        // Any exception while polling gives a fatal result with the message and stack trace, and
        // the scan dialog is closed as well.
        initFailedEvvizaResult(res, ExeStatus.IspFatalError,
          $@"Message = ""Exception in SignPaymentTask: Something broke while pooling"" ExcveptionMessage =""{exc.Message}"" StackTrace = ""{exc
            .StackTrace}""");
        await _evvizaNetDialogManager.CloseModalDialog(string.Empty);
        return res;
      }

      // Also reached when the loop stopped through QuitPooling or a different error id; the last
      // response body goes to processError.
      if (!isResponsePositive(webResponse_.StatusCode)) {
        processError(webResponse_.XmlData, "SignPaymentTask failed", res);
        return res;
      }
      PaymentFileSigningBase confirmationLinks_;
      try {
        confirmationLinks_ = JsonConvert.DeserializeObject<PaymentFileSigningBase>(webResponse_.XmlData);
      } catch (Exception exc) {
        initFailedEvvizaResult(res, ExeStatus.IspFatalError,
          $@"Message = ""Exception in SignPaymentTask: Not possible to deserialize received json"" ExceptionMessage =""{exc.Message}"" StackTrace = ""{
              exc.StackTrace
            }""");
        return res;
      }
      // A success body must carry a first link with a non-empty href, the ExecuteTransaction link;
      // otherwise the result is fatal even after a 200.
      if (confirmationLinks_ == null || confirmationLinks_.link == null || confirmationLinks_.link.Length == 0 ||
          string.IsNullOrEmpty(confirmationLinks_.link[0].href)) {
        initFailedEvvizaResult(res, ExeStatus.IspFatalError, "ExecuteTransaction link is not received");
        return res;
      }
      res.Data = confirmationLinks_;
      res.ExeResult = new ExeResult();
      res.ExeResult.Status = ExeStatus.IspContinue;
      res.ExeResult.Result.ResultCode = 0;
      res.ExeResult.Result.ResultDescription = "OK";
      res.ExeResult.BankResponse = new BankResponse();
      // The bank code is the numeric HTTP status, e.g. "200" or "204", with the raw body as its
      // message.
      res.ExeResult.BankResponse.Code = ((int) webResponse_.StatusCode).ToString();
      res.ExeResult.BankResponse.Message = webResponse_.XmlData;         
      return res;
    }

    /// <summary>
    /// Clears Data and replaces ExeResult, so any earlier status is dropped; Response is left as it
    /// is, so the last raw body stays available.
    /// </summary>
    protected void initFailedEvvizaResult(EvvizaDataResult<PaymentFileSigningBase> result, ExeStatus status,
      string errorMessage)
    {
      result.Data = null;
      result.ExeResult = new ExeResult();
      result.ExeResult.Status = status;
      result.ExeResult.Result.ResultCode = 99;
      result.ExeResult.Result.ResultDescription = errorMessage;
    }
    #endregion async signing
  }
}
