/*
 * Request bag for downloading LSV feedback that adds no fields, so its log text equals the base
 * RequestBag output.
 */
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class LsvFeedbackDownloadRequestBag : RequestBag
  {
    public LsvFeedbackDownloadRequestBag()
      : base()
    { }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      return sb.ToString();
    }
  }
}
