using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Changes several marked payments at once: each field whose box is ticked is set on all of them
    /// (debit account, category, booking text, due date, currency, amount). Payments of a payment
    /// list have no due date, so it is not offered there.
    /// </summary>
    public class DlgModifyMarkedPayments : DlgParent
    {
        private readonly bool paymentListMode;
        private Label lbIntro;
        private CheckBox chbDebit;
        private CBDebitAccounts cbDebitAccounts;
        private CheckBox chbCategory;
        private CBCategories cbCategories;
        private CheckBox chbBookingtext;
        private CBBookingtexts cbBookingtexts;
        private CheckBox chbDate;
        private DateTimePicker dtDueDate;
        private CheckBox chbCurrency;
        private CBCurrencies cbCurrencies;
        private CheckBox chbAmount;
        private TBBetrag tbBetrag;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgModifyMarkedPayments(bool paymentListMode)
        {
            this.paymentListMode = paymentListMode;
            InitializeComponent();
            chbDate.Visible = dtDueDate.Visible = !paymentListMode;
            cbCategories.FillCombo24(CBCategories.Style.NoAssignment);
            cbCurrencies.Text = "CHF";
            dtDueDate.Value = DateTime.Today;
            UpdateEnabled(null, EventArgs.Empty);
        }

        public bool EditDebit => chbDebit.Checked;
        public Guid AccountId => cbDebitAccounts.SelectedAccountId;
        public bool EditCategory => chbCategory.Checked;
        public Guid CategoryId => cbCategories.SelectedCategoryId ?? Guid.Empty;
        public bool EditBookingtext => chbBookingtext.Checked;
        public string BookingText => cbBookingtexts.Text.Trim();
        public bool EditDate => !paymentListMode && chbDate.Checked;
        public DateTime DueDate => dtDueDate.Value.Date;
        public bool EditCurrency => chbCurrency.Checked;
        public string Currency => cbCurrencies.Text;
        public bool EditAmount => chbAmount.Checked;
        public decimal Amount => tbBetrag.BetragDecimal;

        private void UpdateEnabled(object sender, EventArgs e)
        {
            cbDebitAccounts.Enabled = chbDebit.Checked;
            cbCategories.Enabled = chbCategory.Checked;
            cbBookingtexts.Enabled = chbBookingtext.Checked;
            dtDueDate.Enabled = chbDate.Checked;
            cbCurrencies.Enabled = chbCurrency.Checked;
            tbBetrag.Enabled = chbAmount.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            if (EditDebit && AccountId == Guid.Empty)
                SetError("Bitte wählen Sie ein Belastungskonto.", cbDebitAccounts);
            if (EditCurrency && Currency.Length != 3)
                SetError(Strings.String54, cbCurrencies);
            if (EditAmount && Amount <= 0)
                SetError(Strings.String53, tbBetrag);
            if (!EditDebit && !EditCategory && !EditBookingtext && !EditDate && !EditCurrency && !EditAmount)
                DialogResult = DialogResult.Cancel;
            else if (FormIsValid)
                DialogResult = DialogResult.OK;
        }

        private CheckBox AddRow(string text, Control input, int y)
        {
            var check = new CheckBox { Location = new Point(12, y + 2), Size = new Size(130, 20), Text = text };
            check.CheckedChanged += UpdateEnabled;
            input.Location = new Point(150, y);
            customPanel.Controls.Add(check);
            customPanel.Controls.Add(input);
            return check;
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(440, 20), Name = "lbIntro", Text = "Die angekreuzten Angaben werden bei allen markierten Zahlungen gesetzt." };
            cbDebitAccounts = new CBDebitAccounts { Size = new Size(300, 24), Name = "cbDebitAccounts" };
            cbCategories = new CBCategories { Size = new Size(300, 24), Name = "cbCategories" };
            cbBookingtexts = new CBBookingtexts { Size = new Size(300, 21), Name = "cbBookingtexts" };
            dtDueDate = new DateTimePicker { Size = new Size(120, 20), Name = "dtDueDate", Format = DateTimePickerFormat.Short };
            cbCurrencies = new CBCurrencies { Size = new Size(120, 24), Name = "cbCurrencies" };
            tbBetrag = new TBBetrag { Size = new Size(120, 20), Name = "tbBetrag" };
            btnOK = new GlassButton { Location = new Point(296, 232), Size = new Size(75, 23), Name = "btnOK", Text = "OK" };
            btnCancel = new GlassButton { Location = new Point(377, 232), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(464, 220);
            customPanel.Controls.Add(lbIntro);
            chbDebit = AddRow("Belastungskonto", cbDebitAccounts, 40);
            chbCategory = AddRow("Kategorie", cbCategories, 70);
            chbBookingtext = AddRow("Buchungstext", cbBookingtexts, 100);
            chbDate = AddRow("Ausführungsdatum", dtDueDate, 130);
            chbCurrency = AddRow("Währung", cbCurrencies, 160);
            chbAmount = AddRow("Betrag", tbBetrag, 190);
            ClientSize = new Size(464, 266);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Markierte Zahlungen bearbeiten";
            Name = "DlgModifyMarkedPayments";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
