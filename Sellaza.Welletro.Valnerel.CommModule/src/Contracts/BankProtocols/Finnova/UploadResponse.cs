/*
 * Holds a Finnova upload's outcome: request and XML reply, result, file id, status and reject
 * code, DTA counts and payments with errors. ToString builds a single log line from the parts that
 * are present.
 */
using System.Collections.Generic;
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class UploadResponse
    {
        public string Request { get; set; }
        public string XmlResponse { get; set; }
        public Result Result { get; set; }
        public bool IsDtaCorrectionEnabled { get; set; }
        public string FileId { get; set; }
        public string FileStatus { get; set; }
        public string RejectCode { get; set; }
        /// <summary>
        /// The type is MiroTroBanking.DtaStatus, not the DtaStatus class in the Finnova namespace.
        /// </summary>
        public MiroTroBanking.DtaStatus DtaStatus { get; set; }
        public List<ErrPaym> ErrPaymList { get; set; }

        /// <summary>
        /// The result code is printed whenever Result is set; the description is printed only if it
        /// is non-empty. Empty strings, a null DtaStatus and a null or empty list are skipped.
        /// Request, XmlResponse and IsDtaCorrectionEnabled are never printed. Example: code 0 and
        /// FileId "F1" give Result.ResultCode = "0" FileId = "F1", followed by an "Error: ..."
        /// entry for each payment.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (Result != null)
            {
                sb.AppendFormat("Result.ResultCode = \"{0}\" ", Result.ResultCode);
                if (!string.IsNullOrEmpty(Result.ResultDescription))
                {
                    sb.AppendFormat("Result.ResultDescription = \"{0}\" ", Result.ResultDescription);
                }
            }

            if (!string.IsNullOrEmpty(FileId))
            {
                sb.AppendFormat("FileId = \"{0}\" ", FileId);
            }

            if (!string.IsNullOrEmpty(FileStatus))
            {
                sb.AppendFormat("FileStatus = \"{0}\" ", FileStatus);
            }

            if (!string.IsNullOrEmpty(RejectCode))
            {
                sb.AppendFormat("RejectCode = \"{0}\" ", RejectCode);
            }

            if (DtaStatus != null)
            {
                sb.AppendFormat("\"{0}\" ", DtaStatus);
            }

            if (ErrPaymList != null && ErrPaymList.Count > 0)
            {
                foreach (var p in ErrPaymList)
                {
                    sb.AppendFormat("Error: {0} ", p);
                }
            }

            return sb.ToString();
        }
    }
}
