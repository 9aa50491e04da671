/*
 * Menu item that starts a financial accounting booking for the currently selected account
 * transaction. The owner calls UpdateIsEnabled whenever the selection changes; it enables the item
 * and remembers the transaction only when that transaction qualifies. A click then runs the
 * booking manager against the enclosing form and raises ItemClickFinished to report the outcome.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.PayMaker32Interface;
using System;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Managers
{
    internal class UpdateFinancialAccountingMenuItem : ToolStripMenuItem
    {
        public UpdateFinancialAccountingMenuItem(Control parent)
        {
            ParentControl = parent;
            Name = "UpdateFibu";
            Tag = "UpdateFibu";
            Image = Images.WinFibu16;
            Text = Strings.UpdateFibu;
            Click += UpdateFibu;
        }

        private void UpdateFibu(object sender, EventArgs e)
        {
            if (SelectedAccountTransaction != null)
            {
                UpdateFinancialAccountingManager manager = new UpdateFinancialAccountingManager(SelectedAccountTransaction.AccountTransactionId.Value);
                bool updated = manager.Update(ParentForm);
                if (ItemClickFinished != null)
                {
                    // Subscribers tell success from failure by the event arguments: a new instance
                    // after a booking, null otherwise.
                    ItemClickFinished(this, updated ? new EventArgs() : null);
                }
            }
        }

        public void UpdateIsEnabled(VWAccountTransaction accountTransaction)
        {
            // Qualifies only a transaction with a value date within 366 days of now in either
            // direction, a nonzero amount, booking flag 1 or 5, and an available accounting link.
            Enabled = accountTransaction != null
                      && accountTransaction.ValutaDate != null
                      && Math.Abs(DateTime.Now.Subtract(accountTransaction.ValutaDate.Value).TotalDays) < 366
                      && accountTransaction.Amount.HasValue
                      && accountTransaction.Amount.Value != 0.000M
                      && (accountTransaction.BookingFlag == 1 || accountTransaction.BookingFlag == 5)
                      && WinFibu.WFVerifyFIBU();
            // Clearing the selection when disabled makes a click with no qualifying transaction do
            // nothing.
            SelectedAccountTransaction = Enabled ? accountTransaction : null;
        }

        private VWAccountTransaction SelectedAccountTransaction { get; set; }

        private Control ParentControl { get; set; }

        private Form ParentForm
        {
            get
            {
                Control ctrl = ParentControl;
                // Walks up the parent chain until it reaches a form or the top control; the result
                // is null when no form is found.
                while (ctrl != null && !(ctrl is Form) && ctrl.Parent != null)
                {
                    ctrl = ctrl.Parent;
                }
                return ctrl as Form;
            }
        }

        public event EventHandler ItemClickFinished;

    }
}
