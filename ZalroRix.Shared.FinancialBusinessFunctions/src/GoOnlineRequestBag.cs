/*
 * Request bag for going online, carrying contract number, account number, IBAN and BC as plain
 * strings that default to empty.
 */
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class GoOnlineRequestBag : RequestBag
  {
    #region Member Fields
    private string contractNumber = string.Empty;
    private string accountNumber = string.Empty;
    private string iban = string.Empty;
    private string bc = string.Empty;
    #endregion Member Fields

    #region Ctor
    public GoOnlineRequestBag() : base()
    {

    }
    #endregion Ctor

    #region Properties
    public string ContractNumber
    {
      set { contractNumber = value; }
      get { return contractNumber; }
    }
    /// <summary>
    /// Unlike EsrRequestBag, AccountNumber and Iban here are independent and do not fall back on
    /// each other.
    /// </summary>
    public string AccountNumber
    {
      set { accountNumber = value; }
      get { return accountNumber; }
    }
    public string Iban
    {
      set { iban = value; }
      get { return iban; }
    }
    public string Bc
    {
      set { bc = value; }
      get { return bc; }
    }
    #endregion Properties

    #region Overrides Methods
    /// <summary>
    /// Only ContractNumber is added to the base dump; AccountNumber, Iban and Bc do not appear in
    /// the log text.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      sb.Append(string.Format("ContractNumber = \"{0}\"\r\n", (ContractNumber != null ? ContractNumber : "[null]")));
      return sb.ToString();
    }
    #endregion Overrides Methods
  }
}
