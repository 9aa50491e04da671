/*
 * Request bag for a payment protocol query that carries a list of DTA order ids and logs them
 * after the base RequestBag output.
 */
using System.Collections.Generic;
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class PaymentProtocolRequestBag : RequestBag
  {
    /// <summary>
    /// Null until assigned; an assigned empty list and a null list are logged differently.
    /// </summary>
    private List<string> listDtaOrderId = null;

    public List<string> ListDtaOrderId
    {
      get { return listDtaOrderId; }
      set { listDtaOrderId = value; }
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      // Non-empty lists print a count header followed by one indented line per order id; an empty
      // list prints [Count=0] and a null list [null].
      if (ListDtaOrderId != null && ListDtaOrderId.Count > 0)
      {
        string strListDtaOrderId = string.Empty;
        foreach (string str in ListDtaOrderId)
        {
          strListDtaOrderId += string.Format("     DTA order id: \"{0}\"\r\n", str);
        }
        sb.Append(string.Format("ListDtaOrderId [Count={0}]: \r\n{1}\r\n", ListDtaOrderId.Count, strListDtaOrderId));
      }
      else
      {
        sb.Append(string.Format("ListDtaOrderId = {0}\r\n", (ListDtaOrderId != null ? "[Count=0]" : "[null]")));
      }
      return sb.ToString();
    }
  }
}
