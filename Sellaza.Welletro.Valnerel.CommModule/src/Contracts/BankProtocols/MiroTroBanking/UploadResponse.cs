/*
 * Collects what an upload returned: the request and raw XML reply, the parsed Result, file id and
 * status, reject code, DTA counts and the payments reported with errors. ToString gives a compact
 * form for logging.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    using System.Text;

    public class UploadResponse
    {
        public string Request { get; set; }

        public string XmlResponse { get; set; }

        public Result Result { get; set; }

        public bool IsDtaCorrectionEnabled { get; set; }

        public string FileId { get; set; }

        public string FileStatus { get; set; }

        public string RejectCode { get; set; }

        public DtaStatus DtaStatus { get; set; }

        public System.Collections.Generic.List<ErrPaym> ErrPaymList { get; set; }

        public override string ToString()
        {
            // Only fields with values are written, each followed by a space, and Request,
            // XmlResponse and IsDtaCorrectionEnabled are never included. DtaStatus and each
            // ErrPaym use their own ToString: the DTA text gets an extra pair of quotes and each
            // payment gets the prefix "Error:". Example: ResultCode 0 with FileId "F1" gives
            // Result.ResultCode = "0" FileId = "F1" plus a trailing space.
            var res = new StringBuilder();

            if (Result != null)
            {
                res.AppendFormat("Result.ResultCode = \"{0}\" ", Result.ResultCode);

                if (!string.IsNullOrEmpty(Result.ResultDescription))
                {
                    res.AppendFormat("Result.ResultDescription = \"{0}\" ", Result.ResultDescription);
                }
            }

            if (!string.IsNullOrEmpty(FileId))
            {
                res.AppendFormat("FileId = \"{0}\" ", FileId);
            }

            if (!string.IsNullOrEmpty(FileStatus))
            {
                res.AppendFormat("FileStatus = \"{0}\" ", FileStatus);
            }

            if (!string.IsNullOrEmpty(RejectCode))
            {
                res.AppendFormat("RejectCode = \"{0}\" ", RejectCode);
            }

            if (DtaStatus != null)
            {
                res.AppendFormat("\"{0}\" ", DtaStatus);
            }

            if (ErrPaymList != null && ErrPaymList.Count > 0)
            {
                foreach (var p in ErrPaymList)
                {
                    res.AppendFormat("Error: {0} ", p);
                }
            }

            return res.ToString();
        }
    }
}
