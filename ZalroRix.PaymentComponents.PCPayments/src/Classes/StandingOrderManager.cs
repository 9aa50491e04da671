/*
 * Creates standing orders from an existing payment or from a beneficiary. The entry points load
 * the entity, warn and log when it has no payment type, and pass it to the static Create. Create
 * builds a StandingOrderCreateOrUpdateParam. The private instance methods pick a type-specific
 * dialog, wrap it in a Func<Guid> and run that function while a pending-list lock is held. After
 * an active order is saved, the user may trigger generation. Guid.Empty is returned for an empty
 * id, an unusable entity, an unsupported type, a cancelled dialog or an exception.
 */
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using System;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  /// <summary>
  /// For creating and handling standing orders
  /// </summary>
  internal class StandingOrderManager
  {
    /// <summary>
    /// Owner passed to message boxes, dialogs and LockWithRetry.
    /// </summary>
    private IWin32Window ParentWindow { get; set; }

    /// <summary>
    /// Creates a standing order from the provided <see cref="Payment"/>
    /// </summary>
    /// <param name="parentWindow">The parent window.</param>
    /// <param name="paymentId">The payment Id.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">parentWindow</exception>
    internal static Guid CreateFromPayment(IWin32Window parentWindow, Guid paymentId)
    {
      // A null window throws, while an empty id returns Guid.Empty with no message or log entry.
      if (parentWindow == null)
      {
        throw new ArgumentNullException(nameof(parentWindow));
      }

      if (paymentId.Equals(Guid.Empty))
      {
        return Guid.Empty;
      }

      var payment = Payment.Get(paymentId);

      // PaymentType must be set, because GetCreateParam casts PaymentType.Value.
      if (payment == null || payment.PaymentType == null)
      {
        System.Windows.Forms.MessageBox.Show(parentWindow, Strings.AusZahlungKonnteKeinDauerauftragErstelltWerden, Strings.NeuerDauerauftrag, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Payment, $"Ein Dauerauftrag konnte aus der ausgewählten Zahlung mit der Id={paymentId} nicht erstellt werden");
        return Guid.Empty;
      }

      // Passing no beneficiary makes Create build its parameters from the payment.
      return StandingOrderManager.Create(parentWindow, payment, null);
    }

    /// <summary>
    /// Creates a standing order from the provided <see cref="Beneficiary"/>
    /// </summary>
    /// <param name="parentWindow">The parent window.</param>
    /// <param name="beneficiaryId">The beneficiary Id.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">parentWindow</exception>
    internal static Guid CreateFromBeneficiary(IWin32Window parentWindow, Guid beneficiaryId)
    {
      if (parentWindow == null)
      {
        throw new ArgumentNullException(nameof(parentWindow));
      }

      if (beneficiaryId.Equals(Guid.Empty))
      {
        return Guid.Empty;
      }

      var beneficiary = Beneficiary.GetEntity(beneficiaryId);

      if (beneficiary == null || beneficiary.PaymentType == null)
      {
        System.Windows.Forms.MessageBox.Show(parentWindow, Strings.FuerBeguenstigtenKonnteKeinDauerauftragErstelltWerden, Strings.NeuerDauerauftrag, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Payment, $"Ein Dauerauftrag konnte für den ausgewählten Begünstigten mit der Id = {beneficiaryId} nicht erstellt werden.");
        return Guid.Empty;
      }

      // The last element of the returned list serves as a template. Its type must match the
      // beneficiary's; for example, a beneficiary of type ESR whose last payment is WIR falls back
      // to the beneficiary-only parameters.
      var code = Payment.GetOrderedBeneficiaryPayments(beneficiary.BenAccount, DateTime.MinValue, DateTime.Now);

      if (code != null && code.Count > 0)
      {
        if (code[code.Count - 1].PaymentType != null)
        {
          if (code[code.Count - 1].PaymentType.Value == beneficiary.PaymentType.Value)
          {
            // Create ignores the beneficiary whenever a typed payment is given, so here all values
            // come from that payment.
            return StandingOrderManager.Create(parentWindow, code[code.Count - 1], beneficiary);
          }
        }
      }

      return StandingOrderManager.Create(parentWindow, null, beneficiary);
    }

    /// <summary>
    /// Reads PaymentType, AccountId and Amount through .Value without checks, so the payment must
    /// have them set. Every new order starts active and monthly, first runs today, and has an empty
    /// communication reference; a null Abroad becomes false.
    /// </summary>
    internal static StandingOrderCreateOrUpdateParam GetCreateParam(Payment payment, Form parent)
    {
      if (payment == null)
      {
        throw new ArgumentNullException(nameof(payment));
      }

      var param = new StandingOrderCreateOrUpdateParam
      {
        PaymentType = (Shared.Core.Constants.PaymentType)payment.PaymentType.Value,
        AccountId = payment.AccountId.Value,
        Active = true,
        Bookingtext = payment.Bookingtext,
        Flags = payment.Flag,
        BankAccount = payment.BankAccount,
        BankAddress = payment.GetBankAddress(),
        BankBC = payment.BankBC,
        BankBIC = payment.BankBIC,
        BenAccount = payment.BenAccount,
        BeneficiaryAddress = payment.GetBeneficiaryAddress(),
        Country = payment.Country,
        Currency = payment.Currency,
        Amount = payment.Amount.Value,
        Message = payment.Message,
        Abroad = (payment.Abroad == null ? false : payment.Abroad.Value),
        FirstTime = DateTime.Today,
        Period = Period.GetPeriodCode(Period.PeriodEnum.Monthly),
        ComReference = string.Empty,

      };
            
      // Accounting data is copied only for a positive CMBookingId and non-blank read result.
      // UpdateFibu is set only together with FibuData.
      if (payment.CMBookingId != null && payment.CMBookingId.Value > 0)
      {
        // parent comes from "as Form" in Create, so it is null when the owner window is not a
        // Form.
        var fibuDataString = WinFibuDataManager.ReadFibuData(payment, parent);

        if (!string.IsNullOrWhiteSpace(fibuDataString))
        {
          param.FibuData = fibuDataString;
          param.UpdateFibu = true;
        }
      }

      return param;
    }

    /// <summary>
    /// Creates the specified payment.
    /// </summary>
    /// <param name="parentWindow">The parent window.</param>
    /// <param name="payment">The payment.</param>
    /// <param name="beneficiary">The beneficiary.</param>
    /// <returns></returns>
    internal static Guid Create(IWin32Window parentWindow, Payment payment, Beneficiary beneficiary)
    {
      // The constructor throws on a null window, so the static path rejects it too.
      var standingOrderManager = new StandingOrderManager(parentWindow);

      // A payment with a type takes precedence; the beneficiary branch runs only when no typed
      // payment is given.
      if (payment != null && payment.PaymentType != null)
      {
        var standingOrderCreateParam = GetCreateParam(payment, parentWindow as Form);
        var standingOrderCreateResult = standingOrderManager.Create(standingOrderCreateParam);

        if (standingOrderCreateResult != Guid.Empty)
        {
          return standingOrderCreateResult;
        }
      }
      else if (beneficiary != null)
      {
        var param = StandingOrderManager.GetCreateParam(beneficiary);

        var standingOrderCreateResult = standingOrderManager.Create(param);

        if (standingOrderCreateResult != Guid.Empty)
        {
          return standingOrderCreateResult;
        }
      }

      return Guid.Empty;
    }

    /// <summary>
    /// Unlike the payment overload, this sets no AccountId, Amount, Message or accounting data.
    /// </summary>
    private static StandingOrderCreateOrUpdateParam GetCreateParam(Beneficiary beneficiary)
    {
      return new StandingOrderCreateOrUpdateParam
      {
        PaymentType = (Shared.Core.Constants.PaymentType)beneficiary.PaymentType.Value,
        Active = true,
        Bookingtext = beneficiary.Bookingtext,
        Flags = beneficiary.Flag,
        BankAccount = beneficiary.BankAccount,
        BankAddress = beneficiary.GetBankAddress(),
        BankBC = beneficiary.BankBC,
        BankBIC = beneficiary.BankBIC,
        BenAccount = beneficiary.BenAccount,
        BeneficiaryAddress = beneficiary.GetBeneficiaryAddress(),
        Country = beneficiary.Country,
        Currency = beneficiary.Currency,
        Abroad = (beneficiary.Abroad == null ? false : beneficiary.Abroad.Value),
        FirstTime = DateTime.Today,
        Period = Period.GetPeriodCode(Period.PeriodEnum.Monthly),
        ComReference = string.Empty
      };
    }

    private StandingOrderManager(IWin32Window parentWindow)
    {
      if (parentWindow == null)
      {
        throw new ArgumentNullException(nameof(parentWindow));
      }

      this.ParentWindow = parentWindow;
    }

    private Guid Create(StandingOrderCreateOrUpdateParam createParam)
    {
      var createFunction = this.GetCreateFunction(createParam);

      if (createFunction != null)
      {
        return this.Create(createFunction);
      }

      return Guid.Empty;
    }

    /// <summary>
    /// Locks the pending-list area through the user context's LockManager, passing a one-second
    /// TimeSpan and the owner window. The returned Lock is disposed by the using block in Create.
    /// </summary>
    private Lock GetLock()
    {
      var lockArea = new PendentListLockArea();
      UserContext userContext = UserContext.Instance;
      LockManager lockManager = userContext.LockManager;
      return lockManager.LockWithRetry(this.ParentWindow, TimeSpan.FromSeconds(1), new LockArea[] { lockArea });
    }

    /// <summary>
    /// The dialog, the save and the generation prompt all run while the lock is held. Dispose
    /// releases it on return and on exception. Any exception from locking, the dialog or generation
    /// is shown, logged at Fatal level and turned into Guid.Empty.
    /// </summary>
    private Guid Create(Func<Guid> createFunction)
    {
      if (createFunction == null)
        throw new ArgumentNullException(nameof(createFunction));

      try
      {
        using (this.GetLock())
        {
          Guid standingOrderId = createFunction();

          // Short-circuit order matters: IsActive is queried only for a real id, and the user is
          // asked only when the order is active.
          if (standingOrderId != Guid.Empty
            && StandingOrder.IsActive(standingOrderId)
            && MessageBox.Show(Strings.StandingOrderMsgAfterSave, Strings.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
          {
            GenerateStandingOrderManager.GeneratwelleTro(standingOrderId, false);
          }

          return standingOrderId;
        }
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(this.ParentWindow, Strings.DauerAuftragKonnteNichtErstelltWerden, Strings.NeuerDauerauftrag, MessageBoxButtons.OK, MessageBoxIcon.Error);
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.Payment, ex);
      }

      return Guid.Empty;
    }

    /// <summary>
    /// Returns null after telling the user when the type has no standing-order dialog; the caller
    /// then returns Guid.Empty. Non-QR dialogs are constructed here, outside the lock, and only
    /// shown inside the returned function.
    /// </summary>
    private Func<Guid> GetCreateFunction(StandingOrderCreateOrUpdateParam createParam)
    {
      if (createParam == null)
      {
        throw new ArgumentNullException(nameof(createParam));
      }

      DlgStandingOrder dialog = null;

      switch (createParam.PaymentType)
      {
        case PaymentType.ESR:
          dialog = new DlgStandingOrderESR(createParam);
          break;
        case PaymentType.ESParticipantNumber:
          dialog = new DlgStandingOrderES(createParam);
          break;

        case PaymentType.QRSEPA:
        case PaymentType.SCORRF:
        case PaymentType.QRSR:
          // The QR dialog opens inside the lambda, so it runs under the lock like the other
          // dialogs.
          return () =>
          {
            return AddStandingOrderQR(createParam);
          };

        case PaymentType.BankCHIBAN:
          dialog = new DlgStandingOrderBankCH(createParam);
          break;
        case PaymentType.BankCHABA:
          dialog = new DlgStandingOrderBankAusland(createParam);
          break;
        case PaymentType.WIR:
          dialog = new DlgStandingOrderWIR(createParam);
          break;

        case PaymentType.ACCTRF:
          dialog = new DlgStandingOrderAccountTransfer(createParam);
          break;

        default:
          string msg = string.Format(Strings.KeinDauerauftragFuerZahlungstyp, createParam.PaymentType.GetTypeText());
          System.Windows.Forms.MessageBox.Show(this.ParentWindow, msg, Strings.NeuerDauerauftrag, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return null;
      }

      // The lambda captures the dialog built above. Any result other than OK yields Guid.Empty;
      // otherwise the dialog's AffectedDSN is the new order id.
      return () =>
      {
        if (dialog.ShowDialog(this.ParentWindow) != DialogResult.OK)
          return Guid.Empty;

        return dialog.AffectedDSN;
      };
    }

    /// <summary>
    /// The result of ShowDialog is not checked here, so the returned id comes from AffectedDSN
    /// alone.
    /// </summary>
    private Guid AddStandingOrderQR(StandingOrderCreateOrUpdateParam createParam)
    {
      var dialog = new DlgStandingOrderQR(createParam);
      dialog.ShowDialog();

      return dialog.AffectedDSN;
    }
  }
}
