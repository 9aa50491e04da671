using System;
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// Base of all requests to the bank: the window that owns the dialogs of the transfer, whether
  /// the bank session ends after the request, and the contract the request goes to.
  /// </summary>
  public class RequestBag
  {
    #region Member Fields
    private IntPtr parentForm = IntPtr.Zero;
    private bool logout;
    private int contractId;
    private string valnerelContractId = string.Empty;
    private string valnerelClearingNo = string.Empty;
    #endregion Member Fields

    #region Ctor
    public RequestBag()
    {
    }
    #endregion Ctor

    #region Properties
    /// <summary>
    /// Handle of the window that owns the dialogs shown during the transfer
    /// </summary>
    public IntPtr ParentForm
    {
      set { parentForm = value; }
      get { return parentForm; }
    }
    /// <summary>
    /// True: the bank session is closed after the request
    /// </summary>
    public bool Logout
    {
      set { logout = value; }
      get { return logout; }
    }
    /// <summary>
    /// Id of the contract in the user database
    /// </summary>
    public int ContractId
    {
      set { contractId = value; }
      get { return contractId; }
    }
    /// <summary>
    /// Id of the contract in VALNEREL
    /// </summary>
    public string ValnerelContractId
    {
      set { valnerelContractId = value; }
      get { return valnerelContractId; }
    }
    /// <summary>
    /// Clearing number of the bank as VALNEREL knows it
    /// </summary>
    public string ValnerelClearingNo
    {
      set { valnerelClearingNo = value; }
      get { return valnerelClearingNo; }
    }
    #endregion Properties

    #region Overrides
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(string.Format("RequestBag = \"{0}\"\r\n", GetType().Name));
      sb.Append(string.Format("ParentForm = \"{0}\"\r\n", ParentForm.ToString()));
      sb.Append(string.Format("Logout = \"{0}\"\r\n", Logout.ToString()));
      sb.Append(string.Format("ContractId = \"{0}\"\r\n", ContractId.ToString()));
      sb.Append(string.Format("ValnerelContractId = \"{0}\"\r\n", (ValnerelContractId != null ? ValnerelContractId : "[null]")));
      sb.Append(string.Format("ValnerelClearingNo = \"{0}\"\r\n", (ValnerelClearingNo != null ? ValnerelClearingNo : "[null]")));
      return sb.ToString();
    }
    #endregion Overrides
  }
}
