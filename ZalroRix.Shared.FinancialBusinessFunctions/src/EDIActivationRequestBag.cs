/*
 * Request bag for EDI activation that adds no fields, so its log text is exactly what the base
 * RequestBag prints.
 */
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class EDIActivationRequestBag : RequestBag
  {
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      return sb.ToString();
    }
  }
}
