using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// Request for e-document downloads. The spare properties and DocumentId default to empty
  /// strings, not null.
  /// </summary>
  public class EDocsDownloadRequestBag : RequestBag
  {
    private string contractNumber = string.Empty;
    private string documentId = string.Empty;
    private string spareProperty1 = string.Empty;
    private string spareProperty2 = string.Empty;
    private string spareProperty3 = string.Empty;

    /// <summary>
    /// Contractnumber
    /// </summary>
    public string ContractNumber
    {
      set { contractNumber = value; }
      get { return contractNumber; }
    }
    /// <summary>
    /// Only for order type "GetDocument"
    /// </summary>
    public string DocumentId
    {
      set { documentId = value; }
      get { return documentId; }
    }
    /// <summary>
    /// Reserved fields for further extensions
    /// </summary>
    public string SpareProperty1
    {
      set { spareProperty1 = value; }
      get { return spareProperty1; }
    }
    /// <summary>
    /// Reserved fields for further extensions
    /// </summary>
    public string SpareProperty2
    {
      set { spareProperty2 = value; }
      get { return spareProperty2; }
    }
    /// <summary>
    /// Reserved fields for further extensions
    /// </summary>
    public string SpareProperty3
    {
      set { spareProperty3 = value; }
      get { return spareProperty3; }
    }

    /// <summary>
    /// Only the contract number is logged; the document id and spare properties are left out.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      sb.Append(string.Format("ContractNumber = \"{0}\"\r\n", (ContractNumber != null ? ContractNumber : "[null]")));
      return sb.ToString();
    }
  }
}
