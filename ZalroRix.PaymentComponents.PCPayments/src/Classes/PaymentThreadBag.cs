/*
 * Carries the state of one payment transfer run: the request bag, the response, counters and
 * totals, bank names, the payment format, the final action and the archive status. Callers fill
 * and read it through get/set properties. The only logic is in Pain001DataSet, which
 * PaymentRecord.CreateNewPain001DataSet creates on the first read and which is then reused for the
 * bag's lifetime. It has no setter, so callers can't replace it.
 */
using System.Data;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  internal class PaymentThreadBag
  {
    /// <summary>
    /// Starts as a fresh instance, whereas responseBag stays null until it is assigned.
    /// </summary>
    private PaymentRequestBag transferBag = new PaymentRequestBag();
    private CommonResponseBag responseBag;
    private bool archivwelleTros;
    private bool printJournal;
    private string techBankName = string.Empty;
    private string bankName = string.Empty;
    private int numberOfPayments;
    private decimal totalAmount;
    private int transferCount;
    /// <summary>
    /// Set explicitly because the enum's zero value is OK, not DoNothing.
    /// </summary>
    private DtaTransferFinalActions finalActions = DtaTransferFinalActions.DoNothing;
    /// <summary>
    /// Nullable, so "no status" stays distinct from any numeric status.
    /// </summary>
    private int? archiveStatus;
    private PaymentFormat paymentFormat;
    private string valnerelClearingNo = string.Empty;

    private DataSet pain001DataSet;

    /// <summary>
    /// The property stores and returns the array reference itself, so a caller's later changes to
    /// the array show in the bag.
    /// </summary>
    private byte[] paymentDatabaseBytes;

    public DataSet Pain001DataSet
    {
      // Created on first access and then cached; every later read returns the same DataSet.
      get
      {
        if (this.pain001DataSet == null)
          this.pain001DataSet = PaymentRecord.CreateNewPain001DataSet();
        return this.pain001DataSet;
      }
    }

    public PaymentFormat PaymentFormat
    {
      get
      {
        return this.paymentFormat;
      }

      set
      {
        this.paymentFormat = value;
      }
    }

    public string ValnerelClearingNo
    {
      get
      {
        return this.valnerelClearingNo;
      }

      set
      {
        this.valnerelClearingNo = value;
      }
    }

    public byte[] PaymentDatabaseBytes
    {
      get
      {
        return this.paymentDatabaseBytes;
      }

      set
      {
        this.paymentDatabaseBytes = value;
      }
    }


    public PaymentRequestBag TransferBag
    {
      get
      {
        return this.transferBag;
      }

      set
      {
        this.transferBag = value;
      }
    }

    public CommonResponseBag ResponseBag
    {
      get
      {
        return this.responseBag;
      }

      set
      {
        this.responseBag = value;
      }
    }

    public bool ArchivwelleTros
    {
      get
      {
        return this.archivwelleTros;
      }

      set
      {
        this.archivwelleTros = value;
      }
    }

    public bool PrintJournal
    {
      get
      {
        return this.printJournal;
      }

      set
      {
        this.printJournal = value;
      }
    }

    public string TechBankName
    {
      get
      {
        return this.techBankName;
      }

      set
      {
        this.techBankName = value;
      }
    }

    public int NumberOfPayments
    {
      get
      {
        return this.numberOfPayments;
      }

      set
      {
        this.numberOfPayments = value;
      }
    }

    public decimal TotalAmount
    {
      get
      {
        return this.totalAmount;
      }

      set
      {
        this.totalAmount = value;
      }
    }

    public string BankName
    {
      get
      {
        return this.bankName;
      }

      set
      {
        this.bankName = value;
      }
    }

    public int TransferCount
    {
      get
      {
        return this.transferCount;
      }

      set
      {
        this.transferCount = value;
      }
    }

    public DtaTransferFinalActions FinalActions
    {
      get
      {
        return this.finalActions;
      }

      set
      {
        this.finalActions = value;
      }
    }

    public int? ArchiveStatus
    {
      get
      {
        return this.archiveStatus;
      }

      set
      {
        this.archiveStatus = value;
      }
    }

    /// <summary>
    /// Declaration order gives OK = 0, Ask = 1, DoNothing = 2.
    /// </summary>
    public enum DtaTransferFinalActions
    {
      OK,

      Ask,

      DoNothing
    }
  }
}
