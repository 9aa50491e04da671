/*
 * Signs an uploaded payment file synchronously: the user answers a CALC or SMS challenge in a
 * dialog, and the answer goes to the bank in one PUT. SignPaymentTask parses the signing response,
 * whose first link is the PUT target and whose second is the cancel URL. If the dialog does not
 * return continue, it sends a DELETE through CancelTransactioTask instead. A successful PUT must
 * return a body with an ExecuteTransaction link, which becomes the result's Data.
 */
using System;
using System.Net;
using System.Threading;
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
  public class UploadHandlerSyncSigning : BaseUploadHandler, ISessionHandler
  {
    public UploadHandlerSyncSigning(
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

    #region sync signing
    public override async Task<EvvizaDataResult<PaymentFileSigningBase>> SignPaymentTask(string logGuid, string authType, string evvizaResponse, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItemDto, ContractDetailDTO contractDetailDto)
    {
      PaymentFileSigningBase confirmationLinks_ = null;
      var res_ = new EvvizaDataResult<PaymentFileSigningBase>();
      PaymentFileSigning signFile_ = null;
      
      try
      {
        signFile_ = JsonConvert.DeserializeObject<PaymentFileSigning>(evvizaResponse);
      }
      catch (Exception exc)
      {
        // A body that is not valid JSON for PaymentFileSigning ends signing with a fatal result
        // that carries the exception message and stack trace.
        await _valnerelLogger.FatalExceptionTask(_logType, exc,
          "Not possible to deserialize received json during signing process");
        res_.Data = null;
        res_.ExeResult = new ExeResult();
        res_.ExeResult.Status = ExeStatus.IspFatalError;
        res_.ExeResult.Result.ResultCode = 99;
        res_.ExeResult.Result.ResultDescription =
          $@"Message = ""Not possible to deserialize received json during signing process"" ExceptionMessage =""{exc.Message}"" StackTrace = ""{exc
            .StackTrace}""";
        return res_;
      }

      ChallengeUserInput eCodeRes;
      // Any auth type other than CALC, in any casing, goes to the SMS dialog.
      if (authType.ToUpper() == "CALC") {
        // A CALC challenge must have exactly two parts separated by '|': "A|B" passes "A" and "B"
        // to the dialog, while "A|B|C" or "AB" fails; a null challenge throws here.
        var challengeArr = signFile_.challenge.Split('|');
        if (challengeArr == null || challengeArr.Length != 2) {
          await _valnerelLogger.FatalTask(_logType, "Challenge is not in correct format! Challenge = \"{0}\"",
            signFile_.challenge);
          // A malformed challenge builds a fatal input without showing any dialog, so it flows
          // into the cancel path below.
          eCodeRes = new ChallengeUserInput();
          eCodeRes.ExeResult = new ExeResult();
          eCodeRes.ExeResult.Status = ExeStatus.IspFatalError;
        } else {
          eCodeRes = await _evvizaNetDialogManager.GetECodeSignatureResponse(contractDetailDto.Number, challengeArr[0], challengeArr[1]);
        }
      } else {
        eCodeRes = await _evvizaNetDialogManager.GetSmsSignatureResponse(contractDetailDto.Number);
      }
      
      // Any non-continue status, whether a user cancel or a malformed challenge, sends the DELETE
      // to link[1], so the response needs at least two links here.
      if (eCodeRes.ExeResult.Status != ExeStatus.IspContinue) {
        res_.Data = null;
        res_.ExeResult = await CancelTransactioTask(logGuid, signFile_.link[1].href);
        return res_;
      }

      // The user's response code becomes the PUT body in the job's message mode; no timeout value
      // is passed for the PUT.
      var signTransactionResp = EvvizaNetMessageFactory.GetSendChallengeResponse(eCodeRes.ResponseCode, EvvizaNetJob.MESSAGE_MODE);
      var signTransactionReq_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.Put, signFile_.link[0].href, null, signTransactionResp, _sellazaParams);

      await _valnerelLogger.DebugTask(_logType, "SignTransaction PUT Url = \"{0}\" ProxyUrl =\"{1}\" Timeout = \"{2}\"",
        signTransactionReq_.Url, signTransactionReq_.ProxyUrl, signTransactionReq_.Timeout);
      var signTransactionRes_ = await _specificPlatform.HttpWebRequest.Put(signTransactionReq_);
      await _valnerelLogger.DebugTask(_logType, "SignTransaction StatusCode = \"{0}\" Data =\"{1}\"",
        (int) signTransactionRes_.StatusCode, signTransactionRes_.XmlData);
      res_.Response = signTransactionRes_.XmlData;

      // Only 200 counts as success here; unlike the polling handler, a 204 goes to processError.
      if (signTransactionRes_.StatusCode != HttpStatusCode.OK) {
        processError(signTransactionRes_.XmlData, "SignTransaction failed", res_);
        return res_;
      }

      try
      {
        confirmationLinks_ = JsonConvert.DeserializeObject<PaymentFileSigningBase>(signTransactionRes_.XmlData);
      }
      catch (Exception exc)
      {
        await _valnerelLogger.FatalExceptionTask(_logType, exc, "Not possible to deserialize sign transaction response");
        res_.Data = null;
        res_.ExeResult = new ExeResult();
        res_.ExeResult.Status = ExeStatus.IspFatalError;
        res_.ExeResult.Result.ResultCode = 99;
        res_.ExeResult.Result.ResultDescription =
          $@"Message = ""Not possible to deserialize sign transaction response"" ExceptionMessage =""{exc.Message}"" StackTrace = ""{exc
            .StackTrace}""";
        return res_;
      }

      // The reply must hold a first link with a non-empty href, or signing ends fatally despite
      // the 200.
      if (confirmationLinks_ == null || confirmationLinks_.link == null || confirmationLinks_.link.Length == 0 ||
          string.IsNullOrEmpty(confirmationLinks_.link[0].href))
      {
        await _valnerelLogger.FatalTask(_logType, "ExecuteTransaction link is not received");
        res_.Data = null;
        res_.ExeResult.Status = ExeStatus.IspFatalError;
        res_.ExeResult.Result.ResultCode = 99;
        res_.ExeResult.Result.ResultDescription = "ExecuteTransaction link is not received";
        return res_;
      }

      res_.Data = confirmationLinks_;
      res_.ExeResult = new ExeResult();
      res_.ExeResult.Status = ExeStatus.IspContinue;
      res_.ExeResult.Result.ResultCode = 0;
      res_.ExeResult.Result.ResultDescription = "OK";
      res_.ExeResult.BankResponse = new BankResponse();
      // Records the numeric status, which can only be "200" at this point.
      res_.ExeResult.BankResponse.Code = ((int) signTransactionRes_.StatusCode).ToString();
      return res_;
    }

    /// <summary>
    /// Cancels the pending signing with a DELETE on the given URL, passing 4000 as the timeout
    /// argument. Only 204 No Content counts as a completed cancel, which is reported as
    /// IspTerminate with code 99; any other status is handed to processError, which fills the same
    /// result.
    /// </summary>
    private async Task<ExeResult> CancelTransactioTask(string logGuid, string cancelUrl)
    {
      var deleteReq_ = EvvizaNetJob.CreateHttpRequest(HttpMethod.Delete, cancelUrl, 4000, string.Empty, _sellazaParams);
      await _valnerelLogger.DebugTask(_logType, "CancelTransaction DELETE Url = \"{0}\" ProxyUrl = \"{1}\" Timeout = \"{2}\"",
        deleteReq_.Url, deleteReq_.ProxyUrl, deleteReq_.Timeout);
      var signTransactionRes_ = await _specificPlatform.HttpWebRequest.Delete(deleteReq_);
      await _valnerelLogger.DebugTask(_logType, "CancelTransaction StatusCode = \"{0}\" Data =\"{1}\"",
        (int) signTransactionRes_.StatusCode, signTransactionRes_.XmlData);
      var exeRes = new ExeResult();

      if (signTransactionRes_.StatusCode != HttpStatusCode.NoContent) {
        processError(signTransactionRes_.XmlData, "Cancel transaction during signing process failed", exeRes);
      } else {
        exeRes.Status = ExeStatus.IspTerminate;
        exeRes.Result.ResultCode = 99;
        exeRes.Result.ResultDescription = "Cancelled transaction during signing process";
        exeRes.BankResponse = new BankResponse();
        exeRes.BankResponse.Code = ((int) signTransactionRes_.StatusCode).ToString();
        exeRes.BankResponse.Message = signTransactionRes_.XmlData;
      }

      return exeRes;
    }
    #endregion sync signing
  }
}
