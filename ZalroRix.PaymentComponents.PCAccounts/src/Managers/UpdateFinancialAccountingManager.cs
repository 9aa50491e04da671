/*
 * Posts a single account transaction to the financial accounting system through the booking dialog
 * and records the resulting booking back on the transaction. The constructor loads the transaction
 * and its account and throws if either is missing, so later members can use both without null
 * checks. Update is the entry point: it runs the booking flow and turns any exception into a log
 * entry, a message box and a false result. The flow warns on rebooking and on non-CHF currency,
 * prepares the booking data, shows the dialog, performs the booking and saves the returned
 * identifiers.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.PayMaker32Interface;
using EntitySpaces.Core;
using System;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Managers
{
    internal class UpdateFinancialAccountingManager
    {
        public UpdateFinancialAccountingManager(Guid accountTransactionId)
        {
            if (accountTransactionId == Guid.Empty)
            {
                throw new ArgumentException("accountTransactionId must not be empty");
            }

            AccountTransaction = AccountTransaction.GetTransactionFromId(accountTransactionId);

            if (null == AccountTransaction)
            {
                throw new ArgumentNullException("AccountTransaction");
            }

            Account = Account.GetAccount(KindOfDB.User, AccountTransaction.AccountId.Value);

            if (null == Account)
            {
                throw new ArgumentNullException("Account");
            }
        }

        private AccountTransaction AccountTransaction { get; set; }

        private Account Account { get; set; }

        /// <summary>
        /// Joins both booking texts with a comma when both are present, for example "Rent" and
        /// "May" give "Rent, May"; otherwise it uses whichever one is set, or an empty string.
        /// </summary>
        private String BookingText
        {
            get
            {
                String bookingText = String.Empty;

                if (!String.IsNullOrWhiteSpace(AccountTransaction.BookingText1) && !String.IsNullOrWhiteSpace(AccountTransaction.BookingText2))
                {
                    bookingText = AccountTransaction.BookingText1 + ", " + AccountTransaction.BookingText2;
                }
                else if (!String.IsNullOrWhiteSpace(AccountTransaction.BookingText1))
                {
                    bookingText = AccountTransaction.BookingText1;
                }
                else if (!String.IsNullOrWhiteSpace(AccountTransaction.BookingText2))
                {
                    bookingText = AccountTransaction.BookingText2;
                }
                return bookingText;
            }
        }

        /// <summary>
        /// Returns true only when the booking was made and saved; cancelling, declining a warning
        /// or failing all return false.
        /// </summary>
        public bool Update(Form parent)
        {
            try
            {
                return UpdateFinancialAccount(parent);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Program, ex);
                MessageBox.Show(parent, Strings.UpdateFibuFailed);
            }
            return false;
        }

        private bool UpdateFinancialAccount(Form parent)
        {
            bool currencyIsCHF = (Account.Currency == "CHF");

            // The booking always uses the absolute amount, so debits and credits both post a
            // positive value.
            double amountValue = Convert.ToDouble(Math.Abs(AccountTransaction.Amount.Value));
            // The value date is preferred; the booking date is used only when no value date is
            // set.
            DateTime transactionDate = (AccountTransaction.ValutaDate != null ? AccountTransaction.ValutaDate.Value : AccountTransaction.BookingDate.Value);

            if (AccountTransaction.CMBookingId != null)
            {
                // A positive booking id means the transaction was booked before, so the user must
                // confirm with Yes to book it again.
                if (AccountTransaction.CMBookingId.Value > 0 && MessageBox.Show(parent, Strings.AccountTransactionAlreadyBookedWarning, Strings.UpdateFibu, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
            }

            if (!currencyIsCHF)
            {
                // This warning is informational; the booking continues, and the foreign currency
                // flag is passed on to the booking dialog.
                MessageBox.Show(parent, Strings.ForeignCurrencyTransactionWarning, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Starts at zero and is filled in by the booking call through its ref parameter before
            // it is stored on the transaction.
            int lFibuPeriodID = 0;

            var data = new WinFibuData
            {
                dTotalBetrag = amountValue
            };

            // The whole amount goes into the first line only when the second line holds no amount.
            if (data.dBetrag[1] == 0)
            {
                data.dBetrag[0] = amountValue;
            }

            WinFibu.WFSetDefaultBookingDate(ref data, transactionDate.ToString("dd.MM.yyyy"));
            WinFibu.WFSetDefaultBookingText(ref data, BookingText);
            if (WinFibu.WFBookingDlg(ref data, parent, !currencyIsCHF, lFibuPeriodID))
            {
                // The booking id, period and accounting name are saved only after the booking
                // succeeds; a failure shows a message and leaves the transaction unchanged.
                if (WinFibu.WFDoBooking(ref data, ref lFibuPeriodID))
                {
                    AccountTransaction.CMBookingId = data.lBookID;
                    AccountTransaction.CMPeriodeId = lFibuPeriodID;
                    AccountTransaction.CMFibuName = data.szFIBU;
                    AccountTransaction.Save();
                    return true;
                }
                else
                {
                    MessageBox.Show(parent, Strings.UpdateFibuFailed);
                }
            }
            return false;
        }
    }
}
