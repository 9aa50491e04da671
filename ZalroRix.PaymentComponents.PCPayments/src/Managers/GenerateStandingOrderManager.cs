/*
 * Creates standing orders from existing payments and generates the payments that active standing
 * orders owe, from today up to a configured number of days ahead. GenerateStandingOrderFromPayment
 * opens an editing dialog chosen by payment type, and after a confirmed save of an active order it
 * offers to generate that order's payments at once. Generation runs per order: it finds the first
 * due date not before today, steps period by period up to the settings' LastDate, and moves each
 * date onto a working day. It skips dates that already have a payment, creates a Payment plus a
 * StandingOrderPayment link for each remaining date, and saves the order's LastPer/NextPer. Fibu
 * bookings for the new payments are gathered during generation and written only afterwards, and
 * their failures are collected in a StringBuilder that ShowError displays.
 */
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.PayMaker32Interface;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static ZalroRix.Shared.Core.Extensions.StringExtensions;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.FinancialBusinessFunctions;
using Utilities = ZalroRix.Shared.Core.Utilities;
using ZalroRix.Shared.DAL.DalUserData.Extensions;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
  public static class GenerateStandingOrderManager
  {
    public const bool UpdateFibuEnabled = true;

    /// <summary>
    /// Returns true only when the chosen dialog ends with OK. It returns false on an empty id, a
    /// payment that cannot be loaded or converted, a cancelled dialog, or a payment type with no
    /// case below.
    /// </summary>
    public static bool GenerateStandingOrderFromPayment(Guid paymentId, Action postSuccessAction)
    {
      if (Guid.Empty == paymentId) { return false; }

      var payment = Payment.Get(paymentId);
      // Convert receives the payment by ref and may replace it; a false result ends the method
      // before any dialog is shown.
      if (payment == null || !PaymentAddressConversionManager.Convert(paymentId, ref payment)) { return false; }
      var paymentType = (Constants.PaymentType)payment.PaymentType.Value;

      var readOnlyMode = false;

      if (Utilities.GetSafeGuid(payment.PaymentId) != Guid.Empty)
      {
        // These defaults stay in place for the QR case and for unlisted types, so those paths
        // return false and never run postSuccessAction.
        var result = DialogResult.Cancel;
        var affectedDsn = Guid.Empty;

        switch (paymentType)
        {
          case Constants.PaymentType.ESR:
            var esrStandingOrder = new DlgStandingOrderESR(payment) { ReadOnlyMode = readOnlyMode };
            result = esrStandingOrder.ShowDialog();
            affectedDsn = esrStandingOrder.AffectedDSN;
            break;

          case Constants.PaymentType.ES:
            var esStandingOrder = new DlgStandingOrderES(payment) { ReadOnlyMode = readOnlyMode };
            result = esStandingOrder.ShowDialog();
            affectedDsn = esStandingOrder.AffectedDSN;
            break;

          // The QR dialog's result is not read, so this branch always falls through to the final
          // false even after the user saves.
          case Constants.PaymentType.QrPaymentQrr:
            AddStandingOrderQR(payment);
            break;

          case Constants.PaymentType.BC:
          case Constants.PaymentType.EVVIZA:
          case Constants.PaymentType.WIRD:
            var bankChStandingOrder = new DlgStandingOrderBankCH(payment) { ReadOnlyMode = readOnlyMode };
            result = bankChStandingOrder.ShowDialog();
            affectedDsn = bankChStandingOrder.AffectedDSN;
            break;
          case Constants.PaymentType.SEPA:
          case Constants.PaymentType.BCN:
          case Constants.PaymentType.BCNCOV:
          case Constants.PaymentType.BCR:
          case Constants.PaymentType.InstantPayment:
            var bankAuslandStandingOrder = new DlgStandingOrderBankAusland(payment) { ReadOnlyMode = readOnlyMode };
            result = bankAuslandStandingOrder.ShowDialog();
            affectedDsn = bankAuslandStandingOrder.AffectedDSN;
            break;

          case Constants.PaymentType.WIR:
            var wirStandingOrder = new DlgStandingOrderWIR(payment) { ReadOnlyMode = readOnlyMode };
            result = wirStandingOrder.ShowDialog();
            affectedDsn = wirStandingOrder.AffectedDSN;
            break;

          case Constants.PaymentType.AccountTransfer:
            var accountTransferStandingOrder = new DlgStandingOrderAccountTransfer(payment) { ReadOnlyMode = readOnlyMode };
            result = accountTransferStandingOrder.ShowDialog();
            affectedDsn = accountTransferStandingOrder.AffectedDSN;
            break;
        }

        if (result == DialogResult.OK)
        {
          // AffectedDSN identifies the order the dialog saved, and only an order that is active is
          // offered immediate generation.
          if (StandingOrder.IsActive(affectedDsn))
          {
            var answer = MessageBox.Show(Strings.StandingOrderMsgAfterSave, Strings.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

            if (answer == DialogResult.Yes)
            {
              GeneratwelleTro(affectedDsn);
            }
          }

          // Runs whether or not the user agreed to generate payments, as long as the dialog
          // returned OK.
          postSuccessAction?.Invoke();
          return true;
        }
      }

      return false;
    }

    private static void AddStandingOrderQR(Payment payment)
    {
      var frmStandingOrderQR = new DlgStandingOrderQR(payment, QRDialogTypes.New);
      frmStandingOrderQR.ShowDialog();
    }

    /// <summary>
    /// Generates payments for every stored standing order through ExecuteFollowedByUIAction. Both
    /// lambdas capture sbErrorMsg and fibuUpdateParams, so booking errors collected in the work
    /// step reach the UI step. The UI step fires the change event and shows errors only when its
    /// bool argument is true.
    /// </summary>
    public static void GeneratwelleTrosFromStandingOrders(Form parent)
    {
      var sbErrorMsg = new StringBuilder();
      var fibuUpdateParams = new List<FibuUpdateParam>();

      Func<bool> function = () =>
      {
        // Bookings start only after every order has been processed, so each payment that
        // WriteFibuBooking reloads already exists.
        var generated = GeneratwelleTros(StandingOrder.GetStandingOrderCollection(), fibuUpdateParams);
        if (generated && fibuUpdateParams.Any())
        {
          fibuUpdateParams.WriteFibuBooking(sbErrorMsg);
        }

        return generated;
      };

      Action<bool> postAction = (t) =>
      {
        if (t)
        {
          EventCenter.FirePendingPaymentsChanged(Guid.Empty);
          ShowError(sbErrorMsg, parent);
        }
      };

      function.ExecuteFollowedByUIAction(postAction);
    }

    /// <summary>
    /// Shows nothing for a null or empty builder; when parent is given it becomes the owner of the
    /// message box.
    /// </summary>
    public static void ShowError(StringBuilder errorMsgBuilder, Form parent = null)
    {
      if (errorMsgBuilder != null && errorMsgBuilder.Length > 0)
      {
        var errorMsg = Strings.UpdateFibuFailed + Environment.NewLine + errorMsgBuilder.ToString();

        if (parent != null)
        {
          MessageBox.Show(parent, errorMsg, Strings.UpdateFibu, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
          MessageBox.Show(errorMsg, Strings.UpdateFibu, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    /// <summary>
    /// Generates payments for one order, with its own settings snapshot, then writes its bookings
    /// and shows any booking errors without an owner window. Every exception is logged and not
    /// rethrown.
    /// </summary>
    public static void GeneratwelleTro(Guid id, bool force = false)
    {
      try
      {
        var fibuUpdateParams = new List<FibuUpdateParam>();
        var standingOrder = StandingOrder.Get(id);

        // With force set, a LastPer that already has a value is moved to yesterday, so the LastPer
        // check in PaymentHasAlreadyBeenGenerated no longer blocks due dates from today on. The
        // half-period window against existing payments still applies.
        if (force && standingOrder != null)
        {
          if (standingOrder.LastPer.HasValue)
          {
            standingOrder.LastPer = DateTime.Now.Date.AddDays(-1);
          }
        }

        if (GeneratwelleTro(standingOrder, fibuUpdateParams))
        {
          var sbErrorMsg = new StringBuilder();
          if (fibuUpdateParams.Any()) { fibuUpdateParams.WriteFibuBooking(sbErrorMsg); }
          EventCenter.FirePendingPaymentsChanged(Guid.Empty);
          ShowError(sbErrorMsg);
        }
      }
      catch (Exception exception)
      {
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, exception);
      }
    }

    /// <summary>
    /// Returns firstTime unchanged when it is not before today; otherwise it steps forward until it
    /// reaches the first due date on or after today. The year loop is only a shortcut for
    /// month-length or longer periods: it jumps whole years while one more year would still be
    /// before today, then the period steps finish the job.
    /// </summary>
    public static DateTime CalculateNextPaymentDueDate(DateTime today, DateTime firstTime, string period)
    {
      var nextDueDate = firstTime;
      var needToAdjustEndOfMonth = NeedToAdjustEndOfMonth(period);
      var initialDayOfMonth = firstTime.Day;

      while (needToAdjustEndOfMonth && nextDueDate.AddYears(1) < today)
      {
        nextDueDate = nextDueDate.AddYears(1);
      }

      while (nextDueDate < today)
      {
        nextDueDate = CalculateNextPaymentDueDate(initialDayOfMonth, needToAdjustEndOfMonth, nextDueDate, period);
      }

      return nextDueDate;
    }

    /// <summary>
    /// Adds one period to currentDueDate; the span comes from Period.GetTimeSpan for that date, so
    /// it can differ from one step to the next. When the end-of-month rule applies, the result
    /// moves forward day by day toward initialDayOfMonth but never into the next month. For
    /// example, with initial day 31, a step landing on the 28th of a 30-day month advances to 29
    /// and then 30, and stops because day 31 would be in the next month.
    /// </summary>
    private static DateTime CalculateNextPaymentDueDate(int initialDayOfMonth, bool needToAdjustEndOfMonth, DateTime currentDueDate, string period)
    {
      // Exact, case-sensitive match; "daily" never reaches Period.GetTimeSpan.
      if (period == "daily")
      {
        return currentDueDate.AddDays(1);
      }
      else
      {
        var nextDue = currentDueDate + Period.GetTimeSpan(currentDueDate, period);

        while (needToAdjustEndOfMonth && nextDue.Day < initialDayOfMonth && nextDue.AddDays(1).Month == nextDue.Month)
        {
          nextDue = nextDue.AddDays(1);
        }

        return nextDue;
      }
    }

    /// <summary>
    /// True for periods whose minimum length is at least one month, so shorter periods such as
    /// weekly keep their day of month without adjustment.
    /// </summary>
    private static bool NeedToAdjustEndOfMonth(string period)
    {
      return Period.GetMinimumNumberOfDays(period) >= Period.MINIMUM_NUMBER_DAYS_OF_A_MONTH;
    }

    /// <summary>
    /// Returns true if any order created at least one payment. A single settings object is shared
    /// by all orders, so every order in the run uses the same Today and LastDate. When no order is
    /// active, no settings are read at all.
    /// </summary>
    private static bool GeneratwelleTros(this StandingOrderCollection standingOrders, List<FibuUpdateParam> updateFibuParams)
    {
      var generated = false;
      if (standingOrders != null)
      {
        if (standingOrders.Any(s => s.Active.HasValue && s.Active.Value))
        {
          var settings = new StandingOrderSettings();

          foreach (var so in standingOrders)
          {
            if (GeneratwelleTro(so, settings, updateFibuParams))
            {
              generated = true;
            }
          }
        }
      }
      return generated;
    }

    /// <summary>
    /// Builds a fresh settings snapshot for a single active order; null or inactive orders return
    /// false.
    /// </summary>
    private static bool GeneratwelleTro(this StandingOrder standingOrder, List<FibuUpdateParam> updateFibuParams)
    {
      if (standingOrder != null)
      {
        if (standingOrder.Active.HasValue)
        {
          if (standingOrder.Active.Value)
          {
            var settings = new StandingOrderSettings();
            return standingOrder.GeneratwelleTro(settings, updateFibuParams);
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Core generator. Each guard that fails (inactive, no FirstTime, LastTime before today, empty
    /// Period, no AccountId, or an account that cannot be loaded) returns false without saving the
    /// order.
    /// </summary>
    private static bool GeneratwelleTro(this StandingOrder standingOrder, StandingOrderSettings settings, List<FibuUpdateParam> updateFibuParams)
    {
      var generated = false;

      if (standingOrder != null && settings != null)
      {
        if (standingOrder.Active.HasValue)
        {
          if (standingOrder.Active.Value)
          {
            if (standingOrder.FirstTime.HasValue)
            {
              if (!standingOrder.LastTime.HasValue || standingOrder.LastTime.Value >= settings.Today)
              {
                if (!string.IsNullOrEmpty(standingOrder.Period))
                {
                  if (standingOrder.AccountId.HasValue)
                  {
                    if (GetAccount(standingOrder.AccountId.Value) == null)
                    {
                      return false;
                    }

                    var initialDayOfMonth = standingOrder.FirstTime.Value.Day;
                    var needToAdjustEndOfMonth = NeedToAdjustEndOfMonth(standingOrder.Period);
                    // Starts from the unshifted first due date on or after Today; the working-day
                    // shift is applied per date inside the loop.
                    var dueDate = CalculateNextPaymentDueDate(settings.Today, standingOrder.FirstTime.Value, standingOrder.Period);
                    var updateStandingOrder = false;

                    try
                    {
                      // Loaded once, so payments created in this loop are not added to the list.
                      // Repeats within the run are caught by LastPer instead: for a daily order
                      // shifted forward, Saturday's payment moves to Monday and sets LastPer to
                      // Monday, so Sunday's date, which also shifts to Monday, counts as already
                      // generated.
                      var existingPaymentDueDates = GetDueDatesOfAlreadyGeneratedPayments(standingOrder.Id.Value);
                      var periodInDays = Period.GetMinimumNumberOfDays(standingOrder.Period);

                      // The loop walks unshifted due dates; LastDate bounds both these dates and
                      // their shifted values.
                      while (dueDate <= settings.LastDate)
                      {

                        // A shift can move a date before Today or past LastDate; such a date is
                        // skipped below, but the loop still advances.
                        var dueDateShifted = settings.ShiftDateAfterHoliday ? dueDate.GetThisOrNextWorkingDay(true) : dueDate.GetThisOrPreviousWorkingDay(true);

                        if (dueDateShifted >= settings.Today && dueDateShifted <= settings.LastDate)
                        {
                          // LastTime is compared with the unshifted date, so a payment whose
                          // shifted date falls after LastTime can still be created.
                          if (!standingOrder.LastTime.HasValue || dueDate <= standingOrder.LastTime.Value)
                          {
                            // Short-circuit: CreatwelleTro runs only when no matching payment
                            // exists.
                            if (!PaymentHasAlreadyBeenGenerated(existingPaymentDueDates, dueDate, periodInDays, standingOrder.LastPer) &&
                                CreatwelleTro(standingOrder, dueDateShifted, updateFibuParams))
                            {
                              generated = true;
                            }

                            // LastPer moves forward even when the payment was skipped as a repeat
                            // or failed to create.
                            if (!standingOrder.LastPer.HasValue || dueDateShifted > standingOrder.LastPer.Value)
                            {
                              standingOrder.LastPer = dueDateShifted;
                            }

                            updateStandingOrder = true;
                          }
                        }

                        dueDate = CalculateNextPaymentDueDate(initialDayOfMonth, needToAdjustEndOfMonth, dueDate, standingOrder.Period);
                        // When the loop ends, NextPer holds the first unshifted due date after
                        // LastDate; it is stored only if some date inside the window set
                        // updateStandingOrder.
                        standingOrder.NextPer = dueDate;
                      }
                    }
                    finally
                    {
                      // Saving in finally keeps LastPer and NextPer in step with the payments
                      // already created, even if an exception escapes part-way through the loop;
                      // that exception still propagates.
                      if (updateStandingOrder)
                      {
                        standingOrder.Save();
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      return generated;
    }

    /// <summary>
    /// Copies the order's fields into a new Payment with a fresh id and the shifted due date, then
    /// saves a StandingOrderPayment link. GetDueDatesOfAlreadyGeneratedPayments later reads that
    /// link to detect repeats. Any exception is logged and yields false, including one raised after
    /// the payment itself was saved.
    /// </summary>
    private static bool CreatwelleTro(StandingOrder so, DateTime dueDate, List<FibuUpdateParam> updateFibuParams)
    {
      if (so != null)
      {
        try
        {
          var paymentLayout = new Payment(KindOfDB.UserDataDB);
          paymentLayout.PaymentId = Guid.NewGuid();
          paymentLayout.Abroad = so.Abroad;
          paymentLayout.AccountId = so.AccountId;
          paymentLayout.Amount = so.Amount;
          paymentLayout.BankAccount = so.BankAccount;
          paymentLayout.SetBankAddress(so.GetBankAddress());
          paymentLayout.BankBC = so.BankBC;
          paymentLayout.BankBIC = so.BankBIC;
          paymentLayout.BankInstruction = so.BankInstruction;
          paymentLayout.BenAccount = so.BenAccount;
          paymentLayout.SetBeneficiaryAddress(so.GetBeneficiaryAddress());
          paymentLayout.Bookingtext = so.Bookingtext;
          paymentLayout.ComReference = so.ComReference;
          paymentLayout.Country = so.Country;
          paymentLayout.Currency = so.Currency;
          paymentLayout.DueDate = dueDate;
          paymentLayout.Flag = so.Flag;
          paymentLayout.MandatorId = so.MandatorId;
          paymentLayout.Message = so.Message;
          paymentLayout.PaymentType = so.StandingOrderType;
          paymentLayout.QRCode = so.QRCode;
          // Every generated payment is marked CreatedWithDevice, whatever the order's type.
          paymentLayout.QRManuallyCreated = (int)QRDialogTypes.CreatedWithDevice;
          paymentLayout.Save();

          var standingOrderPayment = new StandingOrderPayment(KindOfDB.UserDataDB);
          standingOrderPayment.StandingOrderId = so.Id;
          standingOrderPayment.PaymentId = paymentLayout.PaymentId;
          standingOrderPayment.Save();

          var message = $"A payment with Id = {paymentLayout.PaymentId} and dueDate = {paymentLayout.DueDate} is generated based on StandingOrder with Id = {so.Id.Value} and description = {so.Description ?? string.Empty}";
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, message);

          // A booking is queued only when UpdateFibu is true, FibuData is non-empty and a list was
          // passed; the booking itself happens later in WriteFibuBooking.
          if (so.UpdateFibu.HasValue)
          {
            if (so.UpdateFibu.Value && !string.IsNullOrEmpty(so.FibuData) && updateFibuParams != null)
            {
              updateFibuParams.Add(new FibuUpdateParam()
              {
                StandingOrderDescription = so.Description ?? string.Empty,
                FibuDataAsJson = so.FibuData,
                PaymentId = paymentLayout.PaymentId.Value,
                PaymentDueDate = paymentLayout.DueDate.Value,
                Amount = paymentLayout.Amount.Value
              });
            }
          }

          return true;
        }
        catch (Exception exception)
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, exception);
        }
      }

      return false;
    }

    /// <summary>
    /// Writes bookings ordered by due date and then by amount, so the ledger receives them
    /// chronologically. Each item handles its own failure, so one error does not stop the rest.
    /// </summary>
    private static void WriteFibuBooking(this List<FibuUpdateParam> updateParams, StringBuilder errorMsgBuilder)
    {
      if (updateParams != null && updateParams.Any())
      {
        foreach (var updateParam in updateParams.OrderBy(u => u.PaymentDueDate).ThenBy(u => u.Amount))
        {
          updateParam.WriteFibuBooking(errorMsgBuilder);
        }
      }
    }

    /// <summary>
    /// Skips items with blank Fibu data or an empty payment id, and skips everything while
    /// WFVerifyFIBU returns false. A false result from WFDoBooking adds no error text; only an
    /// exception does.
    /// </summary>
    private static void WriteFibuBooking(this FibuUpdateParam updateParam, StringBuilder errorMsgBuilder)
    {
      if (updateParam != null && !string.IsNullOrWhiteSpace(updateParam.FibuDataAsJson) && updateParam.PaymentId != Guid.Empty)
      {
        if (WinFibu.WFVerifyFIBU())
        {
          // Reloaded from the database so the booking uses the saved due date and amount and the
          // booking ids are written back onto the stored row.
          var payment = Payment.Get(updateParam.PaymentId);

          try
          {
            var fibuData = WinFibuDataManager.ToWinFibuData(updateParam.FibuDataAsJson);
            if (fibuData != null && payment != null)
            {
              var lPeriode = 0;
              // WFDoBooking receives fibuData and lPeriode by ref and fills in the booking id and
              // period, which are copied to the payment only on success.
              fibuData.lBookID = 0;
              fibuData.tBookDate = payment.DueDate.Value;

              if (WinFibu.WFDoBooking(ref fibuData, ref lPeriode))
              {
                payment.CMBookingId = fibuData.lBookID;
                payment.CMPeriodeId = lPeriode;
                payment.CMFibuName = fibuData.szFIBU;
                payment.Save();
              }
            }
          }
          catch (Exception exception)
          {
            // When the payment could not be loaded, the exception is dropped without a log entry
            // or error text.
            if (payment != null)
            {
              if (errorMsgBuilder != null)
              {
                errorMsgBuilder.AppendFormat(Strings.UpdateFibuFailedItem, updateParam.StandingOrderDescription, payment.DueDate.Value.ToString("dd.MM.yyyy"), payment.Amount.Value.ToString("#,##0.00"));
                errorMsgBuilder.AppendLine();
              }

              var message = $"Updating FIBU for standing order {updateParam.StandingOrderDescription} with due date {payment.DueDate.Value} and amount {payment.Amount.Value.ToString("#,##0.00")} failed.";
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, message);
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, exception);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns null when the lookup throws, after logging. GeneratwelleTro then skips the order
    /// without saving it.
    /// </summary>
    private static Account GetAccount(Guid accountId)
    {
      try
      {
        return Account.GetAccount(KindOfDB.UserDataDB, accountId);
      }
      catch (Exception exception)
      {
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, exception);
      }
      return null;
    }

    /// <summary>
    /// Treats a due date as already generated if an existing payment lies within half a period of
    /// it, with the half truncated: a 7-day minimum period gives 7 / 2 = 3, so existing dates from
    /// 3 days before to 3 days after match. The window also absorbs the working-day shift, because
    /// stored dates are shifted and dueDate is not.
    /// </summary>
    private static bool PaymentHasAlreadyBeenGenerated(List<DateTime> dueDatesOfExistingPayments, DateTime dueDate, int periodInDays, DateTime? standingOrderLastPer)
    {
      if (dueDatesOfExistingPayments != null && dueDatesOfExistingPayments.Any())
      {
        //  Gibt es Zahlungen die Generiert wurden die ein Datum haben die maximal die halbe Anzahl der Tage der Period abweichen (abgeschnitten).
        var daysToAddNegative = (periodInDays / 2) * -1;
        var maxDays = (periodInDays / 2);

        var minDueDate = dueDate.AddDays(daysToAddNegative);
        var maxDueDate = dueDate.AddDays(maxDays);

        if (dueDatesOfExistingPayments.Any(d => minDueDate <= d && d <= maxDueDate))
        {
          return true;
        }
      }

      //  Das Datum zu dem generiert wird ist kleiner oder gleich dem LastPer-Datum.
      if (standingOrderLastPer.HasValue && standingOrderLastPer.Value >= dueDate)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Returns the stored (shifted) due dates of the payments linked to the order through
    /// StandingOrderPayment rows. The list is empty when there are no links or nothing loads, and
    /// payments without a DueDate are left out.
    /// </summary>
    private static List<DateTime> GetDueDatesOfAlreadyGeneratedPayments(Guid standingOrderId)
    {
      var result = new List<DateTime>();

      var paymentLayouts = new StandingOrderPaymentCollection(KindOfDB.UserDataDB);
      paymentLayouts.Query.Where(paymentLayouts.Query.StandingOrderId.Equal(standingOrderId));

      if (paymentLayouts.LoadAll())
      {
        var payments = PaymentCollection.GetPayments(paymentLayouts.Where(sop => sop.PaymentId.HasValue).Select(sop => sop.PaymentId.Value).ToArray());
        if (payments != null && payments.Any())
        {
          result.AddRange(payments.Where(p => p.DueDate.HasValue).Select(p => p.DueDate.Value).ToList());
        }
      }

      return result;
    }

    /// <summary>
    /// Snapshot taken at construction: today's date without time, plus two profile settings, so all
    /// comparisons in one run work on whole days.
    /// </summary>
    private class StandingOrderSettings
    {
      public StandingOrderSettings()
      {
        Today = DateTime.Now.Date;
        // Negative profile values are clamped to 0, so LastDate is never before Today; with the
        // default of 30, payments are generated up to 30 days ahead.
        MaxNrOfDaysInAdvance = Math.Max(0, Settings.GetProfileInt("IxsaTro", "StandingOrderDaysInAdvance", 30));
        // The default profile value 0 shifts non-working days forward to the next working day; any
        // other value shifts them back to the previous one.
        ShiftDateAfterHoliday = Settings.GetProfileInt("IxsaTro", "StandingOrderShiftDate", 0) == 0;
        LastDate = Today.AddDays(MaxNrOfDaysInAdvance);
      }

      private int MaxNrOfDaysInAdvance { get; set; }

      internal DateTime Today { get; private set; }
      internal DateTime LastDate { get; private set; }
      internal bool ShiftDateAfterHoliday { get; private set; }
    }

    /// <summary>
    /// Data kept from payment creation so the booking can be written later. PaymentDueDate and
    /// Amount set the booking order, and StandingOrderDescription names the order in error text.
    /// </summary>
    private class FibuUpdateParam
    {
      internal string StandingOrderDescription { get; set; }
      internal string FibuDataAsJson { get; set; }
      internal DateTime PaymentDueDate { get; set; }
      internal Guid PaymentId { get; set; }
      internal decimal Amount { get; set; }
    }
  }
}
