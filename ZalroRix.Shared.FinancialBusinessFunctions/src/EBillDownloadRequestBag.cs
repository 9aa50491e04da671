/*
 * Request parameters for downloading eBill data: a contract number, a fetch mode and an optional
 * time window, logged by appending them to the base RequestBag dump.
 */
using System;
using System.Text;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.FinancialBusinessFunctions.EBillDefinitions;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class EBillDownloadRequestBag : RequestBag
  {
    /// <summary>
    /// Defaults to an empty contract number, FetchMode.TOFETCH and no start or end time, so a bag
    /// left unconfigured has no time window.
    /// </summary>
    public EBillDownloadRequestBag()
    {
      ContractNumber = string.Empty;
      FetchMode = FetchMode.TOFETCH;
      StartTime = null;
      EndTime = null;
    }
    public string ContractNumber { get; set; }
    public FetchMode FetchMode { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      sb.Append(string.Format("ContractNumber = \"{0}\"\r\n", (ContractNumber != null ? ContractNumber : "[null]")));
      sb.Append(string.Format("FetchMode = \"{0}\"\r\n", FetchMode.ToString()));
      // Both dates use the format from Constants.GetDateTimeFormatWithPointSeparator(); an unset
      // date prints as [null].
      sb.Append(string.Format("StartTime = \"{0}\"\r\n", (StartTime.HasValue ? StartTime.Value.ToString(Constants.GetDateTimeFormatWithPointSeparator()) : "[null]")));
      sb.Append(string.Format("EndTime = \"{0}\"\r\n", (EndTime.HasValue ? EndTime.Value.ToString(Constants.GetDateTimeFormatWithPointSeparator()) : "[null]")));
      return sb.ToString();
    }
  }
}
