using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms
{
    /// <summary>
    /// One line item of an invoice: description, quantity and unit price; the amount is quantity
    /// times price. OK is taken only with a description and numbers that parse.
    /// </summary>
    public class DlgQrInvoiceCreateItem : Form
    {
        private TextBox tbDesc;
        private TextBox tbQty;
        private TextBox tbPrice;
        private Label lblAmount;

        public QrInvoiceItem QrItem { get; private set; }

        public DlgQrInvoiceCreateItem()
        {
            Text = Strings.ItemTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 152);
            tbDesc = new TextBox { Location = new Point(120, 12), Size = new Size(268, 20), MaxLength = 100, TabIndex = 1 };
            tbQty = new TextBox { Location = new Point(120, 40), Size = new Size(80, 20), Text = "1", TabIndex = 3 };
            tbPrice = new TextBox { Location = new Point(120, 68), Size = new Size(100, 20), TabIndex = 5 };
            lblAmount = new Label { Location = new Point(120, 98), Size = new Size(150, 17) };
            tbQty.TextChanged += (s, e) => ShowAmount();
            tbPrice.TextChanged += (s, e) => ShowAmount();
            var btnOK = new GlassButton { Location = new Point(220, 118), Size = new Size(80, 26), Text = "OK", TabIndex = 6 };
            var btnCancel = new GlassButton { Location = new Point(308, 118), Size = new Size(80, 26), Text = Strings.Cancel, DialogResult = DialogResult.Cancel, TabIndex = 7 };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] {
                new Label { Location = new Point(12, 15), Size = new Size(100, 17), Text = Strings.ItemDescription, TabIndex = 0 }, tbDesc,
                new Label { Location = new Point(12, 43), Size = new Size(100, 17), Text = Strings.ItemQuantity, TabIndex = 2 }, tbQty,
                new Label { Location = new Point(12, 71), Size = new Size(100, 17), Text = Strings.ItemPrice, TabIndex = 4 }, tbPrice,
                new Label { Location = new Point(12, 98), Size = new Size(100, 17), Text = Strings.ItemAmount }, lblAmount, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private static bool TryParse(string text, out decimal value)
        {
            return decimal.TryParse(text.Replace('\'', ' ').Replace(" ", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
        }

        private void ShowAmount()
        {
            decimal qty, price;
            lblAmount.Text = TryParse(tbQty.Text, out qty) && TryParse(tbPrice.Text, out price) ? (qty * price).ToString("#,##0.00") : string.Empty;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            decimal qty, price;
            if (string.IsNullOrWhiteSpace(tbDesc.Text))
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorItemDescription, tbDesc, true);
            else if (!TryParse(tbQty.Text, out qty))
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorItemNumber, tbQty, true);
            else if (!TryParse(tbPrice.Text, out price))
                Balloon.Instance.ShowBalloonMessage(this, Strings.ErrorItemNumber, tbPrice, true);
            else
            {
                QrItem = new QrInvoiceItem(0, tbDesc.Text.Trim(), qty, price, qty * price);
                DialogResult = DialogResult.OK;
            }
        }
    }
}
