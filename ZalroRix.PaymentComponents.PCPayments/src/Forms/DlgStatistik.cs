using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using combit.Reporting;
using EntitySpaces.Core;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Statistics of the pending or the archived payments of the mandator: count and sum per booking
    /// text, debit account, beneficiary account, beneficiary or currency, for a due-date period;
    /// printed as a summary or with the single payments. Type and output are remembered.
    /// </summary>
    public class DlgStatistik : DlgParent
    {
        private readonly bool archive;
        private readonly ImageList images;
        private readonly ListLabel listLabel = new ListLabel();
        private Label lbType;
        private ComboBox cbType;
        private Label lbPeriod;
        private DateTimePicker dtFrom;
        private DateTimePicker dtTo;
        private Label lbOutput;
        private ComboBox cbOutput;
        private DataGridView grid;
        private GlassButton btnShow;
        private GlassButton btnPrint;
        private GlassButton btnPrintDetails;
        private GlassButton btnClose;

        private static readonly PrinterOutput[] Outputs = { PrinterOutput.Printer, PrinterOutput.Preview, PrinterOutput.PDF, PrinterOutput.HTML };

        public DlgStatistik(bool archive, ImageList images)
        {
            this.archive = archive;
            this.images = images;
            InitializeComponent();
            grid.DataBindingComplete += grid_DataBindingComplete;
            Text = archive ? Strings.String51 : Strings.String182;
            // In the order of DalUserData's GetStatistics: 0 (any other) booking text, 1 debit account number, 2 beneficiary's account,
            // 3 beneficiary, 4 currency.
            cbType.Items.AddRange(new object[] { "Buchungstext", "Belastungskonto", "Konto des Begünstigten", "Begünstigter", "Währung" });
            cbOutput.Items.AddRange(new object[] { "Drucker", "Vorschau", "PDF", "HTML" });
            cbType.SelectedIndex = Math.Max(0, Math.Min(4, Settings.GetProfileInt("IxsaTro", Settings.keySelectedStatisticType, 0)));
            cbOutput.SelectedIndex = Math.Max(0, Math.Min(3, Settings.GetProfileInt("IxsaTro", Settings.keySelectedStatisticOutput, 1)));
            dtFrom.Value = new DateTime(DateTime.Today.Year, 1, 1);
            dtTo.Value = new DateTime(DateTime.Today.Year, 12, 31);
            ShowStatistics(null, EventArgs.Empty);
        }

        private int StatisticType => cbType.SelectedIndex;

        private IBindingList LoadStatistics(out DataTable table)
        {
            int mandator = UserContext.Instance.CurrentMandatorId;
            if (archive)
                return VWArchiv.GetStatistics(mandator, StatisticType, dtFrom.Value, dtTo.Value, out table);
            return VWPayment.GetStatistics(mandator, StatisticType, dtFrom.Value, dtTo.Value, out table);
        }

        private void ShowStatistics(object sender, EventArgs e)
        {
            LoadStatistics(out DataTable table);
            grid.DataSource = table;
        }

        /// <summary>
        /// The columns are named once the grid has made them (Mono makes them again when the dialog is shown).
        /// </summary>
        private void grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (grid.Columns.Contains("StatisticItem"))
            {
                grid.Columns["StatisticItem"].HeaderText = cbType.Text;
                grid.Columns["StatisticItem"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                grid.Columns["Count"].HeaderText = Strings.String272;
                grid.Columns["Sum"].HeaderText = Strings.String108;
                grid.Columns["Sum"].DefaultCellStyle.Format = "#,##0.00";
                grid.Columns["Sum"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
        }

        private void Remember()
        {
            Settings.WriteProfileInt("IxsaTro", Settings.keySelectedStatisticType, StatisticType);
            Settings.WriteProfileInt("IxsaTro", Settings.keySelectedStatisticOutput, cbOutput.SelectedIndex);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Remember();
            esEntity entity = archive ? (esEntity)new VWArchiv() : new VWPayment();
            using (var report = new LLPaymentStatistic(LoadStatistics(out _), entity, listLabel, archive, dtFrom.Value, dtTo.Value, StatisticType, cbType.Text))
            {
                report.Print(Outputs[cbOutput.SelectedIndex]);
            }
        }

        private void btnPrintDetails_Click(object sender, EventArgs e)
        {
            Remember();
            int mandator = UserContext.Instance.CurrentMandatorId;
            IBindingList details = archive
                ? (IBindingList)VWArchiv.GetStatisticDetails(mandator, StatisticType, dtFrom.Value, dtTo.Value)
                : VWPayment.GetStatisticDetails(mandator, StatisticType, dtFrom.Value, dtTo.Value);
            esEntity entity = archive ? (esEntity)new VWArchiv() : new VWPayment();
            using (var report = new LLPaymentStatisticDetails(details, entity, listLabel, archive, dtFrom.Value, dtTo.Value, StatisticType, cbType.Text, images))
            {
                report.Print(Outputs[cbOutput.SelectedIndex]);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                listLabel.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lbType = new Label { Location = new Point(12, 16), Size = new Size(110, 20), Name = "lbType", Text = Strings.String341 + ":" };
            cbType = new ComboBox { Location = new Point(130, 13), Size = new Size(220, 21), Name = "cbType", DropDownStyle = ComboBoxStyle.DropDownList };
            lbPeriod = new Label { Location = new Point(12, 46), Size = new Size(110, 20), Name = "lbPeriod", Text = Strings.String347 + ":" };
            dtFrom = new DateTimePicker { Location = new Point(130, 43), Size = new Size(105, 20), Name = "dtFrom", Format = DateTimePickerFormat.Short };
            dtTo = new DateTimePicker { Location = new Point(245, 43), Size = new Size(105, 20), Name = "dtTo", Format = DateTimePickerFormat.Short };
            btnShow = new GlassButton { Location = new Point(366, 41), Size = new Size(100, 23), Name = "btnShow", Text = "Anzeigen" };
            lbOutput = new Label { Location = new Point(12, 76), Size = new Size(110, 20), Name = "lbOutput", Text = "Ausgabe:" };
            cbOutput = new ComboBox { Location = new Point(130, 73), Size = new Size(120, 21), Name = "cbOutput", DropDownStyle = ComboBoxStyle.DropDownList };
            grid = new DataGridView
            {
                Location = new Point(12, 106), Size = new Size(454, 220), Name = "grid", ReadOnly = true, AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, BackgroundColor = SystemColors.Window
            };
            btnPrint = new GlassButton { Location = new Point(12, 350), Size = new Size(100, 23), Name = "btnPrint", Text = "Drucken", Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnPrintDetails = new GlassButton { Location = new Point(118, 350), Size = new Size(120, 23), Name = "btnPrintDetails", Text = "Details drucken", Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnClose = new GlassButton { Location = new Point(391, 350), Size = new Size(75, 23), Name = "btnClose", Text = "Schliessen", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnShow.Click += ShowStatistics;
            cbType.SelectedIndexChanged += ShowStatistics;
            btnPrint.Click += btnPrint_Click;
            btnPrintDetails.Click += btnPrintDetails_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(478, 338);
            customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            customPanel.Controls.AddRange(new Control[] { lbType, cbType, lbPeriod, dtFrom, dtTo, btnShow, lbOutput, cbOutput, grid });
            ClientSize = new Size(478, 384);
            Controls.Add(btnPrint);
            Controls.Add(btnPrintDetails);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgStatistik";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
