/*
 * Holds the outcome of a single bank service call: error and bank messages, payment counters, a
 * table of rejected payments, HTTP request details such as URL, cookie, header and posted bytes,
 * and downloaded files or raw byte blocks. ErrorMessage and BankMessage append on each set instead
 * of overwriting, and Data adds every non-empty byte array to DataList, so repeated assignments
 * during one call collect all results. Initialize resets only the accumulated messages, additional
 * info, byte data and gateway response so the instance can serve another call; all other state
 * stays. ContractNumber is resolved lazily from the contract cache using ContractId. ToString
 * builds a multi-line log dump, and GetColumnDescription maps payment column names to descriptions
 * taken from Resource1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// Response buffer used for responses from the bank
  /// </summary>
  public class CommonResponseBag
  {
    #region Private Fields
    /// <summary>
    /// Null means not yet known; the ContractNumber getter fills it from the contract cache, and
    /// the setter writes it only while it is still null.
    /// </summary>
    private string contractNumber = null;
    private int? contractId = null;
    private string errorMessage = string.Empty;
    private bool errorMessageShown = false;
    /// <summary>
    /// Starts as true; Initialize does not reset it, so a value set for one call carries over when
    /// the instance is reused.
    /// </summary>
    private bool errorMessageIsFromBank = true;
    private string errorInfo = string.Empty;
    private string serverResponse = null;
    private bool showServerResponse = false;
    private string bankMessage = string.Empty;
    private XmlDocument xmlData;
    private string additionalInfo = string.Empty;
    private bool showResponseDetails;

    private int paymentsCount = 0;
    /// <summary>
    /// Starts at -1 while the other counters start at 0, so -1 is what ToString prints when no
    /// valid count was ever set.
    /// </summary>
    private int validPaymentsCount = -1;
    private int errorPaymentsCount = 0;
    private int signPaymentsCount = 0;
    private int changedPaymentsCount = 0;
    /// <summary>
    /// Null means no partial-acceptance result was set; ToString prints it as [null].
    /// </summary>
    private bool? paymentsPartiallyAccepted = null;
    private DataTable paymentsErrorTable = null;
    private List<string> listDtaOrderId = null;
    private List<string> listDtaTransferLog = null;
    private string nameOfFile = string.Empty;
    private string paymentsExtInformation = string.Empty;
    private string paymentsExtInformationLink = string.Empty;
    private string paymentsExtInformationLinkName = string.Empty;

    // Payment column names
    public static string DataColumnNamwelleTroId = "PaymentId";
    public static string DataColumnNameCustomerId = "CustomerId";
    public static string DataColumnNameSequenceNumber = "SequenceNumber";
    public static string DataColumnNameReferenceNumber = "ReferenceNumber";
    public static string DataColumnNamwelleTroType = "PaymentType";
    public static string DataColumnNamwelleTroCurrency = "PaymentCurrency";
    public static string DataColumnNamwelleTroBeneficiary = "PaymentBeneficiary";
    public static string DataColumnNamwelleTroAmount = "PaymentAmount";
    public static string DataColumnNamwelleTroDate = "PaymentDate";
    public static string DataColumnNamwelleTroAccountNo = "PaymentAccountNo";
    public static string DataColumnNamwelleTroMessage = "PaymentMessage";
    // ISO.20022 payment columns (that don't user the columns name above)
    public static string DataColumnNameMsgId = "MsgId";
    public static string DataColumnNameInstrId = "InstrId";
    public static string DataColumnNamePmtInfId = "PmtInfId";
    public static string DataColumnNameEndToEndId = "EndToEndId";
    // Payment column code
    public static string DataColumnNamwelleTroMessageCode = "PaymentMessageCode";

    // Payment column descriptions
    public static string DataColumnDescriptionPaymentCurrency = Resource1.DtaErrorColumnDescriptionCurrency;
    public static string DataColumnDescriptionPaymentBeneficiary = Resource1.DtaErrorColumnDescriptionBeneficiary;
    public static string DataColumnDescriptionPaymentAmount = Resource1.DtaErrorColumnDescriptionAmount;
    public static string DataColumnDescriptionPaymentDate = Resource1.DtaErrorColumnDescriptionDate;
    public static string DataColumnDescriptionPaymentMessage = Resource1.DtaErrorColumnDescriptionMessage;

    private string url;
    private string cookie;
    /// <summary>
    /// Raw request body; it is only filled through the PostData setter and read through PostStream.
    /// </summary>
    private byte[] postData;
    private string header;
    private string userAgent;
    private BankGatewayResponse bankGatewayResponse;
    private DataTable accountDetailTable;
    private int? countFiles;
    private FileInfoDownloadFileList fileInfoDownloadFileList;
    private string fileContent;
    private string fileName;
    private string fileType;
    private FileInfoDownloadFileList listEDocumentInfos;
    private List<RawFileInfo> listRawFileInfo;
    /// <summary>
    /// dataList collects every non-empty array assigned to Data, in order, while data keeps only
    /// the most recent one.
    /// </summary>
    private List<byte[]> dataList;
    private byte[] data;

    #endregion Private Fields

    #region Public Fields

    /// <summary>
    /// Only the id is stored here; the contract number is looked up on the first read of
    /// ContractNumber.
    /// </summary>
    public CommonResponseBag(int? contractId)
    {
      this.contractId = contractId;
    }

    public CommonResponseBag() { }

    public BankGatewayResponse BankGatewayResponse
    {
      get { return bankGatewayResponse; }
      set { bankGatewayResponse = value; }
    }
    /// <summary>
    /// The getter returns the cached number, or looks it up once a non-zero ContractId exists; the
    /// setter only takes effect while no number is known, so the first value, set or looked up,
    /// wins.
    /// </summary>
    public string ContractNumber
    {
      get
      {
        // The lookup is skipped for a null or zero id; if the cache returns no contract the field
        // stays null and the lookup is repeated on the next read.
        if (contractNumber == null && contractId.HasValue &&
            contractId != 0)
        {
          Contract contract = DAL.DalUserData.ContractCache.Instance.Get(this.contractId.Value);
          if (contract != null)
          {
            contractNumber = contract.ContractNo;
          }
        }
        return contractNumber;
      }
      set
      {
        // First write wins: after a value is set or resolved from the cache, later assignments,
        // including null, are ignored.
        if (contractNumber == null)
          contractNumber = value;
      }
    }
    public int? ContractId
    {
      get { return contractId; }
      set { contractId = value; }
    }

    /// <summary>
    /// Informational information/error messages.
    /// </summary>
    public string ErrorInfo
    {
      get { return errorInfo; }
      set { errorInfo = value; }
    }

    /// <summary>
    /// Error messages for displaying to the user.
    /// </summary>
    public string ErrorMessage
    {
      get { return errorMessage; }
      // Appends instead of replacing: setting "A" and then "B" yields "A", a NewLine and "B"; null
      // or empty values are ignored, so only Initialize can clear the message.
      set
      {
        if (!string.IsNullOrEmpty(value))
        {
          if (!string.IsNullOrEmpty(errorMessage))
            errorMessage += Environment.NewLine;
          errorMessage += value;
        }
      }
    }
    public bool ErrorMessageIsFromBank
    {
      get { return errorMessageIsFromBank; }
      set { errorMessageIsFromBank = value; }
    }
    public bool ErrorMessageShown
    {
      get { return errorMessageShown; }
      set { errorMessageShown = value; }
    }
    public string ServerResponse
    {
      get { return serverResponse; }
      set { serverResponse = value; }
    }
    public bool ShowServerResponse
    {
      get { return showServerResponse; }
      set { showServerResponse = value; }
    }
    public XmlDocument XmlData
    {
      get { return xmlData; }
      set { xmlData = value; }
    }

    public string BankMessage
    {
      get { return bankMessage; }
      // Same appending rule as ErrorMessage: non-empty values are joined with Environment.NewLine,
      // and null or empty values leave the text unchanged.
      set
      {
        if (!string.IsNullOrEmpty(value))
        {
          if (!string.IsNullOrEmpty(bankMessage))
            bankMessage += Environment.NewLine;
          bankMessage += value;
        }
      }
    }


    /// <summary>
    /// Read-only; it stays null until Data is first given a non-empty array and is set back to null
    /// by Initialize.
    /// </summary>
    public List<byte[]> DataList
    {
      get { return dataList; }
    }

    public byte[] Data
    {
      get { return data; }
      // Null or empty arrays are ignored and keep the previous Data; each accepted array is added
      // to DataList, so assigning the same array twice stores it twice.
      set
      {
        if (value != null && value.Length > 0)
        {
          data = value;
          if (dataList == null)
            dataList = new List<byte[]>();
          dataList.Add(data);
        }
      }
    }

    /// <summary>
    /// Number of payments as returned from the bank
    /// </summary>
    public int PaymentsCount
    {
      get { return paymentsCount; }
      set { paymentsCount = Convert.ToInt32(value); }
    }

    public int ValidPaymentsCount
    {
      get { return validPaymentsCount; }
      set { validPaymentsCount = Convert.ToInt32(value); }
    }
    public int ErrorPaymentsCount
    {
      get { return errorPaymentsCount; }
      set { errorPaymentsCount = Convert.ToInt32(value); }
    }

    public int SignPaymentsCount
    {
      get { return signPaymentsCount; }
      set { signPaymentsCount = Convert.ToInt32(value); }
    }
    public int ChangedPaymentsCount
    {
      get { return changedPaymentsCount; }
      set { changedPaymentsCount = Convert.ToInt32(value); }
    }
    /// <summary>
    /// Null means the bank response did not say whether payments were partially accepted.
    /// </summary>
    public bool? PaymentsPartiallyAccepted
    {
      get { return paymentsPartiallyAccepted; }
      set { paymentsPartiallyAccepted = value; }
    }
    
    public string NameOfFile
    {
      get { return nameOfFile; }
      set { nameOfFile = value; }
    }

    public string PaymentsExtInformation
    {
      get { return paymentsExtInformation; }
      set { paymentsExtInformation = value; }
    }

    public string PaymentsExtInformationLink
    {
      get { return paymentsExtInformationLink; }
      set { paymentsExtInformationLink = value; }
    }
    public string PaymentsExtInformationLinkName
    {
      get { return paymentsExtInformationLinkName; }
      set { paymentsExtInformationLinkName = value; }
    }

    /// <summary>
    /// Contains a list of dta errors as returned from the bank (only applicable, when upload dta)
    /// </summary>
    public DataTable PaymentsErrorTable
    {
      get { return paymentsErrorTable; }
      set { paymentsErrorTable = value; }
    }
    
    /// <summary>
    /// Contains a list of order ids
    /// </summary>
    public List<string> ListDtaOrderId
    {
      get { return listDtaOrderId; }
      set { listDtaOrderId = value; }
    }

    /// <summary>
    /// Contains a list of dta transfer log
    /// </summary>
    public List<string> ListDtaTransferLog
    {
      get { return listDtaTransferLog; }
      set { listDtaTransferLog = value; }
    }

    public bool ShowResponseDetails
    {
      get { return showResponseDetails; }
      set { showResponseDetails = value; }
    }

    public string AdditionalInfo
    {
      get { return additionalInfo; }
      set { additionalInfo = value; }
    }

    public string Header
    {
      get { return header; }
      set { header = value; }
    }

    public string UserAgent
    {
      get { return userAgent; }
      set { userAgent = value; }
    }

    /// <summary>
    /// Read-only view of the bytes produced by the PostData setter; null until a non-null string is
    /// posted.
    /// </summary>
    public byte[] PostStream
    {
      get { return postData; }
    }

    public string PostData
    {
      // Write-only: the string is encoded with Encoding.Default, which is the system ANSI code
      // page on .NET Framework and UTF-8 on .NET Core; null is ignored and leaves earlier bytes in
      // place.
      set
      {
        if (value != null)
          postData = Encoding.Default.GetBytes(value);
      }
    }

    public string Cookie
    {
      get { return cookie; }
      set { cookie = value; }
    }

    public string Url
    {
      get { return url; }
      set { url = value; }
    }

    /// <summary>
    /// Contains the account details and payments
    /// </summary>
    public DataTable AccountDetailTable
    {
      get { return accountDetailTable; }
      set { accountDetailTable = value; }
    }

    public int? CountFiles
    {
      get { return countFiles; }
      set { countFiles = value; }
    }
    public FileInfoDownloadFileList FileInfoDownloadFileList
    {
      get { return fileInfoDownloadFileList; }
      set { fileInfoDownloadFileList = value; }
    }
    public string FileContent
    {
      get { return fileContent; }
      set { fileContent = value; }
    }
    /// <summary>
    /// File name which returned from the fileConvert in the VALNERELCommon
    /// e.g. QR Bill L and P files
    /// </summary>
    public string FileName
    {
      get { return fileName; }
      set { fileName = value; }
    }
    public string FileType
    {
      get { return fileType; }
      set { fileType = value; }
    }
    public FileInfoDownloadFileList ListEDocumentInfos
    {
      get { return listEDocumentInfos; }
      set { listEDocumentInfos = value; }
    }
    public List<RawFileInfo> ListRawFileInfo
    {
      get { return listRawFileInfo; }
      set { listRawFileInfo = value; }
    }

    public List<StatementFiles> ListOfStatementFiles { get; set; }

    /// <summary>
    /// Used to remove all service data that is stored in this class. The API client is then able to reuse the 
    /// instance again for a new service call. 
    /// </summary>
    public void Initialize()
    {
      // OK is the state a fresh call starts from.
      bankGatewayResponse = BankGatewayResponse.OK;
      errorMessage = string.Empty;
      errorInfo = string.Empty;
      bankMessage = string.Empty;
      additionalInfo = string.Empty;
      data = null;
      dataList = null;
    }

    #endregion

    /// <summary>
    /// Writes one "Name = value" line per member ending in \r\n, with [null] for missing values; it
    /// does not read ContractNumber, so logging never triggers a cache lookup, and ErrorInfo is not
    /// printed.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(string.Format("BankGatewayResponse = {0}\r\n", this.BankGatewayResponse.ToString()));
      sb.Append(string.Format("ErrorMessage = \"{0}\"\r\n", (ErrorMessage != null ? ErrorMessage : "[null]")));
      sb.Append(string.Format("ErrorMessageIsFromBank = \"{0}\"\r\n", ErrorMessageIsFromBank.ToString()));
      sb.Append(string.Format("ServerResponse = \"{0}\"\r\n", (ServerResponse != null ? ServerResponse : "[null]")));
      sb.Append(string.Format("ShowServerResponse = {0}\r\n", ShowServerResponse.ToString()));
      sb.Append(string.Format("BankMessage = \"{0}\"\r\n", (BankMessage != null ? BankMessage : "[null]")));
      sb.Append(string.Format("XmlData = \"{0}\"\r\n", (XmlData != null ? XmlData.InnerXml : "[null]")));
      sb.Append(string.Format("PaymentsCount = {0}\r\n", PaymentsCount.ToString()));
      sb.Append(string.Format("ValidPaymentsCount = {0}\r\n", ValidPaymentsCount.ToString()));
      sb.Append(string.Format("ErrorPaymentsCount = {0}\r\n", ErrorPaymentsCount.ToString()));
      sb.Append(string.Format("SignPaymentsCount = {0}\r\n", SignPaymentsCount.ToString()));
      sb.Append(string.Format("ChangedPaymentsCount = {0}\r\n", ChangedPaymentsCount.ToString()));
      sb.Append(string.Format("PaymentsPartiallyAccepted = {0}\r\n", (PaymentsPartiallyAccepted.HasValue ? PaymentsPartiallyAccepted.ToString() : "[null]")));
      sb.Append(string.Format("NameOfFile = {0}\r\n", (NameOfFile != null ? NameOfFile : "[null]")));
      sb.Append(string.Format("PaymentsExtInformation = {0}\r\n", (PaymentsExtInformation != null ? PaymentsExtInformation : "[null]")));
      sb.Append(string.Format("PaymentsExtInformationLink = {0}\r\n", (PaymentsExtInformationLink != null ? PaymentsExtInformationLink : "[null]")));
      sb.Append(string.Format("PaymentsExtInformationLinkName = {0}\r\n", (PaymentsExtInformationLinkName != null ? PaymentsExtInformationLinkName : "[null]")));      
      sb.Append(string.Format("AdditionalInfo = \"{0}\"\r\n", (AdditionalInfo != null ? AdditionalInfo : "[null]")));
      // A non-empty error table is expanded cell by cell, one indented line per column of every
      // row, with no separator between rows; for example 2 rows of 3 columns give 6 lines.
      if (PaymentsErrorTable != null && PaymentsErrorTable.Rows != null && PaymentsErrorTable.Rows.Count > 0)
      {
        string strPaymentsErrorTable = string.Empty;
        foreach (DataRow dataRow in PaymentsErrorTable.Rows)
          foreach (DataColumn dataColumn in dataRow.Table.Columns)
          {
            // DBNull cells print as an empty string, since that is what DBNull.ToString returns.
            string columnValue = dataRow[dataColumn.ColumnName].ToString();
            strPaymentsErrorTable += string.Format("     ColumnName: \"{0}\", ColumnValue: \"{1}\"\r\n", dataColumn.ColumnName, columnValue);
          }
        sb.Append(string.Format("PaymentsErrorTable = \r\n{0}\r\n", strPaymentsErrorTable));
      }
      else
      {
        sb.Append(string.Format("PaymentsErrorTable = {0}\r\n", (PaymentsErrorTable != null ? PaymentsErrorTable.ToString() : "[null]")));
      }
      // Order ids are printed one per line under a count header; an empty list prints [Count=0]
      // and a missing list [null].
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
      sb.Append(string.Format("Header = {0}\r\n", (Header != null ? Header : "[null]")));
      // Calling ToString on a byte array prints its type name, not its content.
      sb.Append(string.Format("PostStream = {0}\r\n", (PostStream != null ? PostStream.ToString() : "[null]")));
      sb.Append(string.Format("Cookie = {0}\r\n", (Cookie != null ? Cookie : "[null]")));
      sb.Append(string.Format("Url = {0}\r\n", (Url != null ? Url : "[null]")));
      sb.Append(string.Format("AccountDetailTable = {0}\r\n", (AccountDetailTable != null ? AccountDetailTable.ToString() : "[null]")));
      sb.Append(string.Format("CountFiles = {0}\r\n", (CountFiles.HasValue ? CountFiles.ToString() : "[null]")));
      // The file list writes its own header and per-file lines through
      // FileInfoDownloadFileList.ToString.
      sb.Append(FileInfoDownloadFileList != null ? FileInfoDownloadFileList.ToString() : "FileInfoDownloadFileList = [null]");
      sb.Append(string.Format("DataList = \"{0}\"\r\n", (DataList != null ? string.Format("Count = {0}", DataList.Count) : "[null]")));
      if (DataList != null)
      {
        for (int i = 0; i < DataList.Count; i++)
        {
          // Indexes follow the order in which arrays were assigned to Data; content goes through
          // FileFormat.GetFileContentForLogging before it is written.
          sb.Append(string.Format("DataList index {0} = \"{1}\"\r\n", i, FileFormat.GetFileContentForLogging(DataList[i])));
        }
      }
      sb.Append(ListEDocumentInfos != null ? ListEDocumentInfos.ToString() : "ListEDocumentInfos = [null]");
      sb.Append(string.Format("ListRawFileInfo = \"{0}\"\r\n", (ListRawFileInfo != null ? string.Format("Count = {0}", ListRawFileInfo.Count) : "[null]")));
      if (ListRawFileInfo != null)
      {
        // Manual counter so each raw file line carries its position in ListRawFileInfo.
        int i = 0;
        foreach (RawFileInfo rawFileInfo in ListRawFileInfo)
        {
          sb.Append(string.Format("ListRawFileInfo index {0}: FileName = \"{1}\", PathName = \"{2}\"\r\n, FileContent = \"{3}\"\r\n, ValnerelSessionType = \"{4}\"\r\n",
            new object[] { i, rawFileInfo.FileName, rawFileInfo.PathName, FileFormat.GetFileContentForLogging(rawFileInfo.FileContent),
              rawFileInfo.ValnerelSessionType.HasValue ? rawFileInfo.ValnerelSessionType.ToString() : "[null]" }));
          i++;
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// Returns the description for the five columns that have one (currency, beneficiary, amount,
    /// date, message) and null for any other name, including the id and reference columns or a null
    /// argument; matching is exact and case-sensitive, so "PaymentAmount" maps but "paymentamount"
    /// returns null.
    /// </summary>
    internal static string GetColumnDescription(string columnName)
    {
      string description = null;
      if (columnName == CommonResponseBag.DataColumnNamwelleTroCurrency)
      {
        description = CommonResponseBag.DataColumnDescriptionPaymentCurrency;
      }
      else if (columnName == CommonResponseBag.DataColumnNamwelleTroBeneficiary)
      {
        description = CommonResponseBag.DataColumnDescriptionPaymentBeneficiary;
      }
      else if (columnName == CommonResponseBag.DataColumnNamwelleTroAmount)
      {
        description = CommonResponseBag.DataColumnDescriptionPaymentAmount;
      }
      else if (columnName == CommonResponseBag.DataColumnNamwelleTroDate)
      {
        description = CommonResponseBag.DataColumnDescriptionPaymentDate;
      }
      else if (columnName == CommonResponseBag.DataColumnNamwelleTroMessage)
      {
        description = CommonResponseBag.DataColumnDescriptionPaymentMessage;
      }
      return description;
    }
  }
}
