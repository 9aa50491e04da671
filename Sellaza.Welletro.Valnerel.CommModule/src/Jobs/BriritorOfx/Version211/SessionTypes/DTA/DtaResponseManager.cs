/*
 * Turns the bank's OFX reply to a DTA upload into a Result with a numeric code and a readable
 * description. GetResult deserializes the XML through GetOfxDtaUploadResponse, which logs a
 * deserialization error and returns null instead of throwing. Every missing or unparsable status
 * then becomes code 99. A non-zero status code is returned with its severity and message; on
 * status 0 the payment counters are appended to the description and decide the final code. The
 * only state kept is the logger and log type given to the constructor.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.DTA;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.DTA
{
    public class DtaResponseManager : IResponseProcessor
    {
        private IValnerelLogManager _valnerelLogger;
        private LogType _logType;

        public DtaResponseManager(IValnerelLogManager valnerelLogger, LogType logType)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
        }

        /// <summary>
        /// dtaFileName is used only to fill the resource texts appended to the description.
        /// </summary>
        public async Task<Result> GetResult(string logGuid, string xmlResponse, string dtaFileName)
        {
            var result = new Result();
            if (string.IsNullOrEmpty(xmlResponse))
            {
                // 99 is the single failure code used here, whether the text is empty, does not
                // deserialize or has no status code.
                result.ResultCode = 99;
                result.ResultDescription = "Xml response is NULL!";
                return result;
            }

            var response = await GetOfxDtaUploadResponse(logGuid, xmlResponse);
            if (response == null)
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! Not possible to deserialize response! (<OFX>)";
                return result;
            }

            if (response.DtaMsgsRsV1 == null || response.DtaMsgsRsV1.BriritorDtaUlTrnRs == null || response.DtaMsgsRsV1.BriritorDtaUlTrnRs.Status == null || string.IsNullOrEmpty(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.Status.Code))
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<CODE>)";
                return result;
            }

            int generalResultCode;
            // A status code that is present but not an integer is treated the same as a missing
            // one.
            if (!int.TryParse(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.Status.Code, out generalResultCode))
            {
                result.ResultCode = 99;
                result.ResultDescription = "Unexpected page received! (<CODE>)";
                return result;
            }

            result.ResultCode = generalResultCode;
            // The description becomes Severity: Message, e.g. severity INFO and message done give
            // INFO: done; with an empty severity the separator is dropped and only the message
            // remains.
            result.ResultDescription = response.DtaMsgsRsV1.BriritorDtaUlTrnRs.Status.Severity +
                                       (string.IsNullOrEmpty(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.Status.Severity)
                                           ? string.Empty
                                           : ": ") + response.DtaMsgsRsV1.BriritorDtaUlTrnRs.Status.Message;

            // On a non-zero status the counters are not read at all, so the bank's own code is
            // returned unchanged.
            if (generalResultCode != 0)
                return result; //error in response

            //success, "successfully processed", "no bad payments" and/or "no unapproved payments" and/or "no unsigned payments" and/or "no changed payments"
            int noBad;
            // Each counter is parsed on its own; a missing or non-numeric value leaves its flag
            // false and its number 0, so that counter adds no text.
            bool hasNoBad = int.TryParse(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.DtaUlRs.BriritorDtaInfo.Bad, out noBad);
            int noUnapproved;
            bool hasNoUnapproved =
                int.TryParse(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.DtaUlRs.BriritorDtaInfo.Unapproved, out noUnapproved);
            int noUnsigned;
            bool hasNoUnsigned =
                int.TryParse(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.DtaUlRs.BriritorDtaInfo.Unsigned, out noUnsigned);
            int noChanged;
            bool hasNoChanged =
                int.TryParse(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.DtaUlRs.BriritorDtaInfo.Changed, out noChanged);
            int noOk;
            bool hasNoOk = int.TryParse(response.DtaMsgsRsV1.BriritorDtaUlTrnRs.DtaUlRs.BriritorDtaInfo.IsOk, out noOk);

            if (hasNoBad && noBad != 0)
            {
                result.ResultDescription += string.Format(StringResource.BRIRITOR_NoBadPay, dtaFileName, noBad);
            }

            if (hasNoUnapproved && noUnapproved != 0)
            {
                result.ResultDescription += string.Format(StringResource.BRIRITOR_NoUnappPay, noUnapproved, dtaFileName);
            }

            if (hasNoUnsigned && noUnsigned != 0)
            {
                result.ResultDescription += string.Format(StringResource.BRIRITOR_NoUnsignedPay, noUnsigned, dtaFileName);
            }

            if (hasNoChanged && noChanged != 0)
            {
                result.ResultDescription += string.Format(StringResource.BRIRITOR_NoChangedPay, dtaFileName, noChanged);
            }

            // The OK count is reported whenever it parses, even when it is 0; when it does not
            // parse, the not-sent text is appended instead.
            if (hasNoOk)
            {
                result.ResultDescription += string.Format(StringResource.BRIRITOR_NoOkPay, dtaFileName, noOk);
            }
            else
            {
                result.ResultDescription += string.Format(StringResource.BRIRITOR_NoOkPayNotSent, dtaFileName);
            }

            // Status 0 alone does not mean success: the code becomes 0 only when at least one
            // payment is OK and none are bad. E.g. Ok=5 and Bad=0 give 0, while Ok=5 and Bad=1, or
            // Ok=0, give 99. An unparsable Bad leaves noBad at 0 and does not block success.
            // Unapproved, unsigned and changed counts only add text.
            if (hasNoOk && noOk != 0 && noBad == 0)
            {
                result.ResultCode = 0;
            }
            else
            {
                result.ResultCode = 99;
            }

            return result;
        }

        private async Task<OfxDtaUploadResponse> GetOfxDtaUploadResponse(string logGuid, string xmlResponse)
        {
            OfxDtaUploadResponse response = null;

            // The exception is captured and logged after the try/catch and is not rethrown, so the
            // caller only ever sees a null response.
            ExceptionDispatchInfo capturedException = null;
            try
            {
                response = XmlUtil.Deserialize<OfxDtaUploadResponse>(xmlResponse, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null && capturedException.SourceException != null)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException,
                    "LogGuid = \"{0}\" Not possible to deserialize response!",
                    logGuid);
            }

            return response;
        }
    }
}
