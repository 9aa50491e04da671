using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    /// <summary>
    /// The navigation pane's chart: one bar per active account with its balance, or one per
    /// currency with the sum of the balances (VWSummeWaehrung). Credit balances are drawn green,
    /// debit balances red, all bars on the scale of the largest amount.
    /// </summary>
    [ToolboxItem(false)]
    public class AccountGraphPanel2 : UserControl
    {
        private readonly List<KeyValuePair<string, decimal>> bars = new List<KeyValuePair<string, decimal>>();
        private Constants.AccountGraphView view = Constants.AccountGraphView.Accounts;

        public AccountGraphPanel2()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Constants.AccountGraphView View
        {
            get { return view; }
        }

        /// <summary>One bar per active account of the current mandator.</summary>
        public void SetupAccountPanel(bool first)
        {
            view = Constants.AccountGraphView.Accounts;
            bars.Clear();
            if (!Utilities.DesignMode())
            {
                VWAccountCollection accounts = VWAccount.GetFilteredCollection(UserContext.Instance.CurrentMandatorId);
                if (accounts != null)
                {
                    foreach (VWAccount account in accounts)
                    {
                        if (!Utilities.GetSafeBool(account.Active))
                            continue;
                        string name = string.IsNullOrEmpty(account.Description) ? account.Number : account.Description;
                        bars.Add(new KeyValuePair<string, decimal>(string.Format("{0} ({1})", name, account.Currency), (decimal)(account.Balance ?? 0)));
                    }
                }
            }
            Invalidate();
        }

        /// <summary>One bar per currency with the sum of its accounts' balances.</summary>
        public void SetupCurrencyPanel(bool first)
        {
            view = Constants.AccountGraphView.Currencies;
            bars.Clear();
            VWSummeWaehrungCollection sums;
            if (!Utilities.DesignMode() && VWSummeWaehrung.GetSummenProWaehrung(out sums))
            {
                foreach (VWSummeWaehrung sum in sums)
                {
                    bars.Add(new KeyValuePair<string, decimal>(sum.Currency, (decimal)(sum.SumSaldo ?? 0)));
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            const int barHeight = 14;
            const int rowHeight = 36;
            decimal max = 0;
            foreach (var bar in bars)
                max = Math.Max(max, Math.Abs(bar.Value));
            int width = ClientSize.Width - 16;
            int y = 8;
            foreach (var bar in bars)
            {
                e.Graphics.DrawString(bar.Key, Font, SystemBrushes.ControlText, 8, y);
                string amount = bar.Value.ToString("#,##0.00");
                SizeF amountSize = e.Graphics.MeasureString(amount, Font);
                e.Graphics.DrawString(amount, Font, SystemBrushes.ControlText, ClientSize.Width - 8 - amountSize.Width, y);
                int length = max == 0 ? 0 : (int)(width * Math.Abs(bar.Value) / max);
                using (var brush = new SolidBrush(bar.Value < 0 ? Color.IndianRed : Color.MediumSeaGreen))
                {
                    e.Graphics.FillRectangle(brush, 8, y + 16, Math.Max(length, 1), barHeight);
                }
                y += rowHeight;
            }
        }
    }
}
