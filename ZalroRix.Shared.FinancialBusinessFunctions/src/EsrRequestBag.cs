/*
 * Carries the parameters of an ESR request: a contract number, one account given either as an
 * account number or an IBAN, a BC value, and optional lists of BESR ids and account numbers.
 * AccountNumber and Iban fall back on each other, so setting only one is enough for both getters
 * to return it. ToString appends all of this to the base RequestBag dump, writing one line per
 * list entry.
 */
using System.Collections.Generic;
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class EsrRequestBag : RequestBag
  {
    #region MemberFields
    private string contractNumber = string.Empty;
    private string accountNumber = string.Empty;
    private string iban = string.Empty;
    private string bc = string.Empty;
    /// <summary>
    /// Both lists start as null, not empty; ToString prints [null] for them until they are
    /// assigned.
    /// </summary>
    private List<string> listBesrIds = null;
    private List<string> listAccountNumbers = null;
    #endregion MemberFields

    #region Ctor
    public EsrRequestBag() : base()
    {
    }
    #endregion

    #region Properties
    public List<string> ListBesrIds
    {
      set { listBesrIds = value; }
      get { return listBesrIds; }
    }

    public string ContractNumber
    {
      set { contractNumber = value; }
      get { return contractNumber; }
    }
    public string AccountNumber
    {
      set { accountNumber = value; }
      // Returns the stored account number, or the IBAN when the account number is null or empty;
      // with only the IBAN set, this getter and Iban return the same string.
      get
      {
        string strAccountNumber = accountNumber;
        if (string.IsNullOrEmpty(strAccountNumber))
          strAccountNumber = iban;
        return strAccountNumber;
      }
    }
    public string Iban
    {
      set { iban = value; }
      // Mirror of AccountNumber: the IBAN comes first and the account number is the fallback; if
      // both are empty, the IBAN field's own value is returned.
      get
      {
        string result = iban;
        if (string.IsNullOrEmpty(result))
          result = accountNumber;
        return result;
      }
    }
    public string Bc
    {
      set { bc = value; }
      get { return bc; }
    }
    public List<string> ListAccountNumbers
    {
      set { listAccountNumbers = value; }
      get { return listAccountNumbers; }
    }
    #endregion Properties

    #region Overrides
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      sb.Append(string.Format("ContractNumber = \"{0}\"\r\n", (ContractNumber != null ? ContractNumber : "[null]")));
      // Because of the fallback, AccountNumber and Iban print the same value when only one of them
      // was set.
      sb.Append(string.Format("AccountNumber = \"{0}\"\r\n", (AccountNumber != null ? AccountNumber : "[null]")));
      sb.Append(string.Format("Iban = \"{0}\"\r\n", (Iban != null ? Iban : "[null]")));
      sb.Append(string.Format("Bc = \"{0}\"\r\n", (Bc != null ? Bc : "[null]")));
      // BESR ids print a count line and then one numbered line per id, starting at index 0; the
      // account number list below uses a header with the count and prints [Count=0] when it is
      // empty.
      sb.Append(string.Format("ListBesrIds = \"{0}\"\r\n", (ListBesrIds != null ? string.Format("Count = {0}", ListBesrIds.Count) : "[null]")));
      if (ListBesrIds != null)
      {
        int i = 0;
        foreach (string str in ListBesrIds)
        {
          sb.Append(string.Format("ListBesrIds index {0}: BesrId = \"{1}\"\r\n", i, str));
          i++;
        }
      }
      if (ListAccountNumbers != null && ListAccountNumbers.Count > 0)
      {
        string strListAccountNumbers = string.Empty;
        foreach (string str in ListAccountNumbers)
        {
          strListAccountNumbers += string.Format("     AccountNumber: \"{0}\"\r\n", str);
        }
        sb.Append(string.Format("ListAccountNumbers [Count={0}]: \r\n{1}\r\n", ListAccountNumbers.Count, strListAccountNumbers));
      }
      else
      {
        sb.Append(string.Format("ListAccountNumbers = {0}\r\n", (ListAccountNumbers != null ? "[Count=0]" : "[null]")));
      }      
      return sb.ToString();
    }
    #endregion Overrides
  }
}
