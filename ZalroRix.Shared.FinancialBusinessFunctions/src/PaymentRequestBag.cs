using System;
using System.Data;
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// Request for a payment upload: the payment file as text (DTA and the older formats) or as
  /// bytes (pain.001), and the table of the payments it holds, from which the bank's feedback is
  /// shown.
  /// </summary>
  public class PaymentRequestBag : RequestBag
  {
    /// <summary>
    /// PostFinance execution: CH_DOM_S standard, CH_DOM_D express.
    /// </summary>
    public enum PostFinanceExpressFormat
    {
      CH_DOM_S = 0,
      CH_DOM_D = 1,
      Express = CH_DOM_D
    }

    #region Members
    private string data = string.Empty;
    private byte[] byteData = null;
    private DataTable paymentTable = null;
    private bool usePain = false;
    /// <summary>
    /// Null means the option does not apply to the contract (its checkbox was hidden).
    /// </summary>
    private PostFinanceExpressFormat? postFinanceExpress = null;
    private bool? postFinanceSalary = null;
    private uint? valnerelNotificationSType = null;
    #endregion Members

    #region Ctor
    public PaymentRequestBag()
      : base()
    {
    }
    #endregion Ctor

    #region Properties
    public string Data
    {
      get { return data; }
      set { data = value; }
    }
    public byte[] ByteData
    {
      get { return byteData; }
      set { byteData = value; }
    }
    /// <summary>
    /// The payments of the upload, one row each (see CreateDTAFeedbackTable)
    /// </summary>
    public DataTable PaymentTable
    {
      get { return paymentTable; }
      set { paymentTable = value; }
    }
    public bool UsePain
    {
      get { return usePain; }
      set { usePain = value; }
    }
    public PostFinanceExpressFormat? PostFinanceExpress
    {
      get { return postFinanceExpress; }
      set { postFinanceExpress = value; }
    }
    public bool? PostFinanceSalary
    {
      get { return postFinanceSalary; }
      set { postFinanceSalary = value; }
    }
    public uint? ValnerelNotificationSType
    {
      get { return valnerelNotificationSType; }
      set { valnerelNotificationSType = value; }
    }
    /// <summary>
    /// The contract number the payments are sent under (shown in the log).
    /// </summary>
    public string ContractNumber { get; set; }
    #endregion Properties

    #region Feedback tables
    /// <summary>
    /// Table of the uploaded payments; the bank's error answers are cloned from it. Its callers
    /// fill the ten columns by position: id, sequence number, reference/group, payment type,
    /// currency, beneficiary, amount, date, account number and message.
    /// </summary>
    public static DataTable CreateDTAFeedbackTable()
    {
      DataTable table = new DataTable("PaymentResult");
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroId, typeof(Guid));
      table.Columns.Add(CommonResponseBag.DataColumnNameSequenceNumber, typeof(int));
      table.Columns.Add(CommonResponseBag.DataColumnNameReferenceNumber, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroType, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroCurrency, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroBeneficiary, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroAmount, typeof(decimal));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroDate, typeof(DateTime));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroAccountNo, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroMessage, typeof(string));
      return table;
    }

    /// <summary>
    /// Table of the per-payment answer of the bank to a pain.001 upload; the feedback dialog knows
    /// it by its name "PaymentResultIso" and addresses its columns by name.
    /// </summary>
    public static DataTable CreatePainFeedbackTable()
    {
      DataTable table = new DataTable("PaymentResultIso");
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroId, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNameCustomerId, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNameReferenceNumber, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroType, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroCurrency, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroBeneficiary, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroAmount, typeof(decimal));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroDate, typeof(DateTime));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroAccountNo, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroMessageCode, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamwelleTroMessage, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNameMsgId, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNameInstrId, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNamePmtInfId, typeof(string));
      table.Columns.Add(CommonResponseBag.DataColumnNameEndToEndId, typeof(string));
      return table;
    }
    #endregion Feedback tables

    #region Overrides
    /// <summary>
    /// The payment data is left out of the log output, only its size is written.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      sb.Append(string.Format("Data = \"{0}\"\r\n", (Data != null ? string.Format("Length = {0}", Data.Length) : "[null]")));
      sb.Append(string.Format("ByteData = \"{0}\"\r\n", (ByteData != null ? string.Format("Length = {0}", ByteData.Length) : "[null]")));
      sb.Append(string.Format("PaymentTable = \"{0}\"\r\n", (PaymentTable != null ? string.Format("Count = {0}", PaymentTable.Rows.Count) : "[null]")));
      sb.Append(string.Format("UsePain = \"{0}\"\r\n", UsePain.ToString()));
      sb.Append(string.Format("PostFinanceExpress = \"{0}\"\r\n", (PostFinanceExpress.HasValue ? PostFinanceExpress.ToString() : "[null]")));
      sb.Append(string.Format("PostFinanceSalary = \"{0}\"\r\n", (PostFinanceSalary.HasValue ? PostFinanceSalary.ToString() : "[null]")));
      sb.Append(string.Format("ValnerelNotificationSType = \"{0}\"\r\n", (ValnerelNotificationSType.HasValue ? ValnerelNotificationSType.ToString() : "[null]")));
      return sb.ToString();
    }
    #endregion Overrides
  }
}
