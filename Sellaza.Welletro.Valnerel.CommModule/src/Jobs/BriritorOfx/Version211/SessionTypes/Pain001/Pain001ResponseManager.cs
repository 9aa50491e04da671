/*
 * Turns the XML text returned by the bank after a PAIN.001 upload into a Result. GetResult first
 * rejects an empty response, then deserializes it through GetOfxPainUploadResponse and checks the
 * transaction status code. When that code is 0, it builds a description from the per-status
 * payment counts in the response. Every rejection uses result code 99. A zero status leaves the
 * code untouched unless a bad payment was reported or every count is zero. The constructor's
 * logger and log type are used only to record deserialization failures.
 */
#pragma warning disable 1591

using System;
using System.Runtime.ExceptionServices;
using System.Resources;
using System.Threading.Tasks;

using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.PAIN001;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.Pain001
{
  public class Pain001ResponseManager : IResponseProcessor
  {
    private IValnerelLogManager _valnerelLogger;
    private LogType _logType;

    public Pain001ResponseManager(IValnerelLogManager valnerelLogger, LogType logType)
    {
      _valnerelLogger = valnerelLogger;
      _logType = logType;
    }

    public async Task<Result> GetResult(string logGuid, string xmlResponse, string dtaFileName)
    {
      Result result = new Result();

      // Null and empty responses both stop here, before any parsing.
      if (string.IsNullOrEmpty(xmlResponse))
      {
        result.ResultCode = 99;
        result.ResultDescription = "Xml response is NULL!";
        return result;
      }

      // A null return means deserialization threw, and that exception has already been logged as
      // fatal.
      OfxPainUploadResponse painUploadResponse = await GetOfxPainUploadResponse(logGuid, xmlResponse);
      if (painUploadResponse == null)
      {
        result.ResultCode = 99;
        result.ResultDescription = "Unexpected page received! Not possible to deserialize response! (<OFX>)";
        return result;
      }

      // Each level of the status path is checked, because reading the code through a missing
      // element would throw.
      if (painUploadResponse.PainMsgResponse == null ||
          painUploadResponse.PainMsgResponse.BriritorPainReturnResponse == null ||
          painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus == null ||
          string.IsNullOrEmpty(painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Code))
      {
        result.ResultCode = 99;
        result.ResultDescription = "Unexpected page received! (<CODE>)";
        return result;
      }

      int status;
      // A non-numeric code such as "OK" is handled the same way as a missing one.
      if (!int.TryParse(painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Code, out status))
      {
        result.ResultCode = 99;
        result.ResultDescription = "Unexpected page received! (<CODE>)";
        return result;
      }

      // Any non-zero status fails the upload. The description takes the form "Severity: Message
      // (Code)". The prefix is dropped when the severity is empty, and the bare code is used when
      // the message is empty. For example, "ERROR", "Rejected" and "2000" give "ERROR: Rejected
      // (2000)", while no severity and no message give "2000".
      if (status != 0)
      {
        if (painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus != null)
          result.ResultDescription =
            painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Severity +
            (string.IsNullOrEmpty(painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Severity)
              ? string.Empty
              : ": ") +
            (string.IsNullOrEmpty(painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Message)
              ? painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Code
              : string.Format("{0} ({1})",
                painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Message,
                painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.TransactionStatus.Code));
        result.ResultCode = 99;
        return result;
      }

      // Reached only with status 0, and the counts below decide both the description and the final
      // code.
      int numStatusBad = painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.PainResponseContent.PainInfo.NumStatusBad;
      int numStatusUnapproved = painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.PainResponseContent.PainInfo.NumStatusUnapproved;
      int numStatusUnsigned = painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.PainResponseContent.PainInfo.NumStatusUnsigned;
      int numStatusChanged = painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.PainResponseContent.PainInfo.NumStatusChanged;
      int numStatusOk = painUploadResponse.PainMsgResponse.BriritorPainReturnResponse.PainResponseContent.PainInfo.NumStatusOk;
      // Unapproved payments are reported under the unsigned message. For example, 1 unsigned plus
      // 2 unapproved gives 3.
      numStatusUnsigned += numStatusUnapproved;

      // Messages are appended in the order bad, unsigned, changed, ok, each only when its count is
      // non-zero.
      if (numStatusBad != 0)
      {
        result.ResultDescription += string.Format(StringResource.BRIRITOR_NoBadPay, dtaFileName, numStatusBad);
      }
      if (numStatusUnsigned != 0)
      {
        // Here the count is the first format argument and the file name the second, the reverse of
        // the other three messages.
        result.ResultDescription += string.Format(StringResource.BRIRITOR_NoUnsignedPay, numStatusUnsigned,
          dtaFileName);
      }
      if (numStatusChanged != 0)
      {
        result.ResultDescription += string.Format(StringResource.BRIRITOR_NoChangedPay, dtaFileName,
          numStatusChanged);
      }
      if (numStatusOk != 0)
      {
        result.ResultDescription += string.Format(StringResource.BRIRITOR_NoOkPay, dtaFileName,
          numStatusOk);
      }

      // The upload fails when any payment is bad or when nothing was counted at all. For example,
      // ok 3 and bad 0 keep the existing code, while all counts at 0 give 99 even though no
      // payment was bad.
      if ((numStatusBad != 0) || ((numStatusOk + numStatusUnsigned + numStatusChanged) == 0))
      {
        result.ResultCode = 99;
      }

      return result;
    }

    /// <summary>
    /// Returns null instead of throwing when deserialization fails. Capturing the exception lets
    /// the fatal log entry, tagged with logGuid, be awaited after the catch block.
    /// </summary>
    private async Task<OfxPainUploadResponse> GetOfxPainUploadResponse(string logGuid, string xmlResponse)
    {
      OfxPainUploadResponse response = null;
      ExceptionDispatchInfo capturedException = null;
      try
      {
        response = XmlUtil.Deserialize<OfxPainUploadResponse>(xmlResponse, string.Empty, string.Empty);
      }
      catch (Exception e)
      {
        capturedException = ExceptionDispatchInfo.Capture(e);
      }

      if (capturedException != null && capturedException.SourceException != null)
      {
        await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException,
          "LogGuid = \"{0}\" Not possible to deserialize response!", logGuid);
      }
      return response;
    }
  }
}
