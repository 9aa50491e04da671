using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.Shared.GUI.Controls;
using static ZalroRix.PaymentComponents.PCQrInvoice.Forms.DlgQrInvoiceSeries;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms
{
    /// <summary>
    /// An invoice series to a list of recipients: the list is imported from a CSV file (first name, last name,
    /// street, number, postal code, city, currency, amount, message), every recipient gets the invoice with the
    /// invoice's reference; the invoices are saved as settings only, exported as one PDF each into the folder,
    /// or printed merged.
    /// </summary>
    public class DlgQrInvoiceListSeries : Form
    {
        private readonly string referenceNumber;
        private TextBox tbCsvFile;
        private TextBox tbFilePath;
        private ListView lvRecipients;
        private GlassButton btnExport;
        private GlassButton buttonPrint;

        public Options Option;

        public QrInvoiceSeries QrInvoiceSerie { get; set; }

        public List<ImportFileListSeriesObject> ImportedObjects { get; private set; } = new List<ImportFileListSeriesObject>();

        public DlgQrInvoiceListSeries(QrInvoiceSeries series, string referenceNumber)
        {
            QrInvoiceSerie = series;
            // the caller hands the printed (spaced) reference; the QR code takes it without spaces
            this.referenceNumber = referenceNumber?.Replace(" ", string.Empty);
            InitializeComponent();
            tbFilePath.Text = series.SavePath ?? string.Empty;
            SetButtons();
        }

        /// <summary>
        /// Reads every non-empty line of the file as one recipient. A line that is not valid (too few fields, an
        /// amount that is no number, a message over 140 characters) stops the import with its line number.
        /// </summary>
        public void ImportCsv(string fileName)
        {
            var imported = new List<ImportFileListSeriesObject>();
            string[] lines = File.ReadAllLines(fileName, Encoding.Default);
            for (int i = 0; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i]))
                    continue;
                try
                {
                    ImportFileListSeriesObject recipient = ImportFileListSeriesObject.FromCsv(lines[i]);
                    recipient.Reference = QrInvoiceSerie.ReferenceType == "NON" ? null : referenceNumber;
                    imported.Add(recipient);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, string.Format(Strings.ErrorCsvLine, i + 1, ex is IndexOutOfRangeException ? Strings.ErrorCsvFields : ex.Message),
                        Strings.ListSeriesTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            ImportedObjects = imported;
            tbCsvFile.Text = fileName;
            lvRecipients.Items.Clear();
            foreach (ImportFileListSeriesObject recipient in imported)
                lvRecipients.Items.Add(new ListViewItem(new[] { recipient.FullName, recipient.PostalCode + " " + recipient.City, recipient.Currency, recipient.Amount, recipient.AdditionalInfo }));
            SetButtons();
        }

        private void SetButtons()
        {
            btnExport.Enabled = buttonPrint.Enabled = ImportedObjects.Count > 0;
        }

        private void Finish(Options option)
        {
            if (option == Options.Export && !Directory.Exists(tbFilePath.Text))
            {
                Balloon.Instance.ShowBalloonMessage(this, string.IsNullOrEmpty(tbFilePath.Text) ? Strings.ErrorQRInvoiceSeriesPath : Strings.ErrorQRInvoiceSeriesPathDoesNotExist, tbFilePath, true);
                return;
            }
            QrInvoiceSerie.SavePath = tbFilePath.Text;
            Option = option;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Text = Strings.ListSeriesTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 400);

            tbCsvFile = new TextBox { Location = new Point(130, 12), Size = new Size(424, 20), ReadOnly = true, TabIndex = 1 };
            var btnCsv = new Button { Location = new Point(560, 11), Size = new Size(68, 23), Text = "...", TabIndex = 2 };
            btnCsv.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = Strings.CsvFilter })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        ImportCsv(dialog.FileName);
            };
            lvRecipients = new ListView { Location = new Point(12, 42), Size = new Size(616, 270), View = View.Details, FullRowSelect = true, TabIndex = 3 };
            lvRecipients.Columns.Add(Strings.ColName, 170);
            lvRecipients.Columns.Add(Strings.ColCity, 150);
            lvRecipients.Columns.Add(Strings.ColCurrency, 60);
            lvRecipients.Columns.Add(Strings.ColAmount, 80, HorizontalAlignment.Right);
            lvRecipients.Columns.Add(Strings.ColMessage, 150);
            tbFilePath = new TextBox { Location = new Point(130, 322), Size = new Size(424, 20), TabIndex = 5 };
            var btnBrowse = new Button { Location = new Point(560, 321), Size = new Size(68, 23), Text = "...", TabIndex = 6 };
            btnBrowse.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        tbFilePath.Text = dialog.SelectedPath;
            };
            var btnSave = new GlassButton { Location = new Point(276, 362), Size = new Size(80, 26), Text = Strings.QrInvoiceTextSave, TabIndex = 7 };
            btnExport = new GlassButton { Location = new Point(364, 362), Size = new Size(80, 26), Text = Strings.Export, TabIndex = 8 };
            buttonPrint = new GlassButton { Location = new Point(452, 362), Size = new Size(80, 26), Text = Strings.Print, TabIndex = 9 };
            var buttonCancel = new GlassButton { Location = new Point(548, 362), Size = new Size(80, 26), Text = Strings.Cancel, DialogResult = DialogResult.Cancel, TabIndex = 10 };
            btnSave.Click += (s, e) => Finish(Options.Save);
            btnExport.Click += (s, e) => Finish(Options.Export);
            buttonPrint.Click += (s, e) => Finish(Options.Print);

            Controls.AddRange(new Control[] {
                new Label { Location = new Point(12, 15), Size = new Size(115, 17), Text = Strings.RecipientList, TabIndex = 0 }, tbCsvFile, btnCsv, lvRecipients,
                new Label { Location = new Point(12, 325), Size = new Size(115, 17), Text = Strings.ExportFolder, TabIndex = 4 }, tbFilePath, btnBrowse,
                btnSave, btnExport, buttonPrint, buttonCancel });
            CancelButton = buttonCancel;
        }
    }
}
