/*
 * Shows the bank's reply to a sent payment file in a dialog whose layout is built at load time
 * from a CommonResponseBag. The constructor stores the bag and clearing number and widens the form
 * when an error table has rows. The Load handler then places the bank name and contract at the top
 * and passes the next free y position to LoadSuccessInfo, which stacks count labels, warnings,
 * extra text, an error grid or messages below it, each step advancing one y cursor. At the end the
 * panel, buttons and form height are fitted to that cursor. Button handlers open the external
 * link, write the raw server response to a temp file and open it, or save the whole bag as XML.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Zeigt das Feedback der Bank auf die versendete DTA-Datei an.
    /// </summary>
    public partial class DlgDtaFeedback : DlgParent
    {
        /// <summary>
        /// Bank response shown by the dialog; every layout decision in LoadSuccessInfo and the
        /// button handlers reads from it, so it must be non-null before the constructor's check
        /// runs.
        /// </summary>
        private CommonResponseBag gatewayInfo;
        /// <summary>
        /// DefaultCharset is a const, so it is already set when this static field is initialized,
        /// even though it is declared below.
        /// </summary>
        private static Encoding DefaultFileEncoding = Encoding.GetEncoding(DefaultCharset);
        private const string DefaultCharset = "ISO-8859-1";
        /// <summary>
        /// Clearing number compared against literal values to pick bank-specific layout and grid
        /// columns.
        /// </summary>
        private string valnerelClearingNo;
        /// <summary>
        /// Horizontal shift added to the file-name and count labels: 0 by default, 100 when the
        /// form is widened for the error grid.
        /// </summary>
        private int labelOffset;
        /// <summary>
        /// Designer x position of lblOKCountTitle before any shift; used as the left margin for
        /// full-width elements such as the grid and message labels.
        /// </summary>
        private int originalOffset;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DlgDtaFeedback(string valnerelClearingNo, CommonResponseBag gatewayInfo)
        {
            InitializeComponent();
            this.gatewayInfo = gatewayInfo;
            this.valnerelClearingNo = valnerelClearingNo;
            // Read before labelOffset is applied, so full-width elements keep the designer margin
            // while the count labels move right.
            originalOffset = lblOKCountTitle.Location.X;
            // Widening is decided here rather than at load so that labelOffset is set before
            // LoadSuccessInfo positions the labels.
            if (   (gatewayInfo.PaymentsErrorTable != null)
                && (gatewayInfo.PaymentsErrorTable.Rows.Count > 0))
            {
                // 200 extra pixels of width for the grid, with the labels pushed right by half of
                // that.
                Width += 200;
                labelOffset = 100;
            }
        }

        #region Events
        private void DlgDtaFeedback_Load(object sender, EventArgs e)
        {
            // Cleared first so a failed bank name lookup in LoadBankLogoAndName leaves an empty
            // label instead of designer text.
            lblBankName.Text = String.Empty;
            int offsetTop = 0;
            // Must run before LoadSuccessInfo: it computes the y position below the header where
            // the body starts.
            LoadBankLogoAndName(ref offsetTop);
            LoadSuccessInfo(offsetTop);
        }

        private void linkLabel1_Click(object sender, EventArgs e)
        {
            Uri link;
            // Only absolute http or https addresses are opened; anything else, including an empty
            // or relative link, is ignored without feedback.
            if (!Uri.TryCreate(gatewayInfo.PaymentsExtInformationLink, UriKind.Absolute, out link)
                || (link.Scheme != Uri.UriSchemeHttp && link.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }
            var process = new Process();
            // Hands the address to the shell's URL handler through rundll32, so the user's default
            // browser opens it.
            process.StartInfo.FileName = "rundll32.exe";
            process.StartInfo.Arguments = "url.dll,FileProtocolHandler " + link.AbsoluteUri;
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Displays the bank feedback in the dialog controls.
        /// </summary>
        private void LoadSuccessInfo(int nLabelY)
        {
            // Set by every section that shows details; if it stays false, a fallback text for the
            // count label is chosen further down.
            bool errorDetailsExist = false;
            // NameOfFile is read through Length without a null check, so the bag is expected to
            // carry an empty string when there is no file name.
            if (gatewayInfo.NameOfFile.Length > 0)
            {
                lblFilenameTitle.Location = new Point(lblFilenameTitle.Location.X + labelOffset, nLabelY);
                lblFilename.Location = new Point(lblFilename.Location.X + labelOffset, nLabelY);
                lblFilename.Text = gatewayInfo.NameOfFile;
                // Each row advances the y cursor; for example, starting at 50, the file name row
                // sits at 50 and the count row at 74.
                nLabelY += 24;
            }
            else
            {
                lblFilename.Visible = false;
                lblFilenameTitle.Visible = false;
            }

            // The count labels are always moved to the cursor, even when they end up hidden,
            // because later rows reuse their x position and size.
            lblOKCountTitle.Location = new Point(lblOKCountTitle.Location.X + labelOffset, nLabelY);
            lblOKCount.Location = new Point(lblOKCount.Location.X + labelOffset, nLabelY);
            // A zero count still counts as a detail and shows "0"; a negative count leaves both
            // labels with their designer visibility and does not advance the cursor.
            if (gatewayInfo.ValidPaymentsCount >= 0)
            {
                lblOKCountTitle.Visible = true;
                lblOKCount.Visible = true;
                errorDetailsExist = true;

                lblOKCount.Text = gatewayInfo.ValidPaymentsCount.ToString();
                nLabelY += 16;
            }

            if (gatewayInfo.ChangedPaymentsCount > 0)
            {
                errorDetailsExist = true;
                // Extra rows copy the x positions and sizes of the designer count labels so they
                // line up as a two-column list; the value column is bold.
                AddLabel(lblOKCountTitle.Location.X, nLabelY, Strings.CorrectedPayments, "lblCorrTitle", ContentAlignment.MiddleLeft, false, lblOKCountTitle.Size.Width, lblOKCountTitle.Size.Height);
                AddLabel(lblOKCount.Location.X, nLabelY, gatewayInfo.ChangedPaymentsCount.ToString(), "lblCorr", ContentAlignment.MiddleLeft, true, lblOKCount.Size.Width, lblOKCount.Size.Height);
                nLabelY += 16;
            }

            if (gatewayInfo.ErrorPaymentsCount > 0)
            {
                errorDetailsExist = true;
                AddLabel(lblOKCountTitle.Location.X, nLabelY, Strings.ErrorPayments, "lblErrTitle", ContentAlignment.MiddleLeft, false, lblOKCountTitle.Size.Width, lblOKCountTitle.Size.Height);
                AddLabel(lblOKCount.Location.X, nLabelY, gatewayInfo.ErrorPaymentsCount.ToString(), "lblErr", ContentAlignment.MiddleLeft, true, lblOKCount.Size.Width, lblOKCount.Size.Height);
                nLabelY += 16;
            }

            // For clearing number "700" with a partial acceptance, a read-only warning box twice
            // as wide and four times as tall as the title label is inserted, and the count title
            // is relabelled, so the valid count is presented as blocked payments.
            if (valnerelClearingNo == "700" && gatewayInfo.PaymentsPartiallyAccepted == true)
            {
                errorDetailsExist = true;
                var tb = new TextBox();
                tb.Location = new Point(lblOKCountTitle.Location.X, nLabelY);
                tb.Size = new Size(lblOKCountTitle.Size.Width*2, lblOKCountTitle.Size.Height*4);
                tb.Multiline = true;
                tb.ReadOnly = true;
                tb.Text = Strings.ZHKBWarning;
                customPanel.Controls.Add(tb);
                // 64 pixels reserved for the warning box, equal to four label heights of 16.
                nLabelY += 64;
                lblOKCountTitle.Text = Strings.NumberBlockedPayment;
            }

            if (gatewayInfo.SignPaymentsCount > 0)
            {
                errorDetailsExist = true;
                AddLabel(lblOKCountTitle.Location.X, nLabelY, Strings.SignPayments, "lblSignTitle", ContentAlignment.MiddleLeft, false, lblOKCountTitle.Size.Width, lblOKCountTitle.Size.Height);
                AddLabel(lblOKCount.Location.X, nLabelY, gatewayInfo.SignPaymentsCount.ToString(), "lblSign", ContentAlignment.MiddleLeft, true, lblOKCount.Size.Width, lblOKCount.Size.Height);
                nLabelY += 16;
            }

            // Extra bank text gets a fixed 120-pixel-high label spanning the panel width minus the
            // left margin on both sides; longer text is cut off by the label bounds.
            if (gatewayInfo.PaymentsExtInformation.Length > 0)
            {
                errorDetailsExist = true;
                nLabelY += 8;
                AddLabel(originalOffset, nLabelY, gatewayInfo.PaymentsExtInformation, "lblExtInfo", ContentAlignment.TopLeft, false, customPanel.Size.Width - 2 * originalOffset, 120);
                nLabelY += 120;
            }

            // The grid is used only when errors are counted and the table has rows; otherwise the
            // single error message branch below may apply instead.
            if ((gatewayInfo.ErrorPaymentsCount > 0)
                && ((gatewayInfo.PaymentsErrorTable != null)
                    && (gatewayInfo.PaymentsErrorTable.Rows.Count > 0)))
            {
                errorDetailsExist = true;
                nLabelY += 10;
                AddLabel(originalOffset, nLabelY, Strings.InvalidPayments, "lblError", ContentAlignment.TopLeft, false, customPanel.Size.Width - 2 * originalOffset, lblOKCount.Size.Height);
                nLabelY += 16;
                dataGridView.Visible = true;
                dataGridView.Location = new Point(originalOffset, nLabelY);
                dataGridView.DataSource = gatewayInfo.PaymentsErrorTable;
                // The grid is a fixed 150 pixels high and its width leaves the left margin plus 16
                // pixels on the right.
                dataGridView.Size = new Size(customPanel.Size.Width - (originalOffset + 16), 150);

                // ISO result tables are configured by column name; any other table is configured
                // by column position.
                if (gatewayInfo.PaymentsErrorTable.TableName == "PaymentResultIso")
                {
                    // Identifier and reference columns are hidden; only beneficiary, date,
                    // currency, amount and message stay visible.
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroType].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroId].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNameCustomerId].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNameMsgId].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNameInstrId].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamePmtInfId].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNameEndToEndId].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNameReferenceNumber].Visible = false;

                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroBeneficiary].Visible = true;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroDate].Visible = true;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroCurrency].Visible = true;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroAmount].Visible = true;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroAccountNo].Visible = false;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroMessage].Visible = true;


                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroBeneficiary].HeaderText = Strings.ReceiverOfFunds;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroDate].HeaderText = Strings.DateValuta;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroDate].DefaultCellStyle.Format = "d";
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroDate].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroDate].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroCurrency].HeaderText = Strings.Currency;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroCurrency].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroCurrency].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroAmount].HeaderText = Strings.Amount;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroAmount].DefaultCellStyle.Format = "#,##0.00";
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroAmount].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroAmount].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroMessage].HeaderText = Strings.ErrorMessage;
                    dataGridView.Columns[CommonResponseBag.DataColumnNamwelleTroMessage].DefaultCellStyle.ForeColor = Color.Red;
                }
                else
                {
                    // Clearing numbers "700" and "807" show columns 2 and 3, while all other banks
                    // hide the first four columns.
                    if (valnerelClearingNo == "700" || valnerelClearingNo == "807")
                    {
                        dataGridView.Columns[0].Visible = false;
                        dataGridView.Columns[1].Visible = false;
                        dataGridView.Columns[2].Visible = true;
                        dataGridView.Columns[3].Visible = true;
                    }
                    else
                    {
                        dataGridView.Columns[0].Visible = false;
                        dataGridView.Columns[1].Visible = false;
                        dataGridView.Columns[2].Visible = false;
                        dataGridView.Columns[3].Visible = false;
                    }

                    // Positional setup assumes at least ten columns in a fixed order: currency at
                    // 4, beneficiary at 5, amount at 6, date at 7 and message at 9.
                    dataGridView.Columns[4].HeaderText = Strings.Currency;
                    dataGridView.Columns[5].HeaderText = Strings.ReceiverOfFunds;
                    dataGridView.Columns[6].DefaultCellStyle.Format = "#,##0.00";
                    dataGridView.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    // DisplayIndex moves amount and date in front of other columns without
                    // changing their column indexes.
                    dataGridView.Columns[6].DisplayIndex = 4;
                    dataGridView.Columns[6].HeaderText = Strings.Amount;
                    dataGridView.Columns[7].DefaultCellStyle.Format = "d";
                    dataGridView.Columns[7].DisplayIndex = 3;
                    dataGridView.Columns[7].HeaderText = Strings.DateValuta;
                    dataGridView.Columns[8].Visible = false;
                    dataGridView.Columns[9].DefaultCellStyle.ForeColor = Color.Red;
                    dataGridView.Columns[9].HeaderText = Strings.ErrorMessage;
                }
                dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                // Adding the right anchor lets the grid stretch when the dialog is resized.
                dataGridView.Anchor = dataGridView.Anchor | AnchorStyles.Right;
                nLabelY += 150;
            }
            else if (!string.IsNullOrEmpty(gatewayInfo.ErrorMessage))
            {
                // This branch does not set errorDetailsExist, so an error message alone still
                // allows the fallback count text below.
                nLabelY += 10;
                // Bank messages get a heading plus a read-only wrapped text box the user can
                // select from; other messages get a plain label.
                if (gatewayInfo.ErrorMessageIsFromBank)
                {
                    var offsetY = AddLabel(originalOffset, nLabelY, Strings.InvalidPayments, "lblError", ContentAlignment.TopLeft, false, customPanel.Size.Width - 2 * originalOffset, lblOKCount.Size.Height, true);
                    // AddLabel returns the height it actually used, so auto-sized text that wraps
                    // pushes later rows down by its real height plus 3 pixels.
                    nLabelY += offsetY + 3;
                    var offsetY2 = AddTextBox(originalOffset, nLabelY, gatewayInfo.ErrorMessage, "tbError", HorizontalAlignment.Left, false, customPanel.Size.Width - 2 * originalOffset, lblOKCount.Size.Height, true, true, true, true);
                    nLabelY += offsetY2 + 3;
                }
                else
                {
                    if (gatewayInfo.ListDtaTransferLog != null && gatewayInfo.ListDtaTransferLog.Count > 0)
                    {
                        // Log entries have the form "kind|text"; the text parts of "Error" entries
                        // are collected, and only the first one is shown above the general
                        // message.
                        var err = from l in gatewayInfo.ListDtaTransferLog where l.Split('|')[0] == "Error" select l.Split('|')[1];
                        if (err.Any())
                        {
                            var offsetErr = AddLabel(originalOffset, nLabelY, err.ToList()[0], "lblTransferError", ContentAlignment.TopLeft, false, customPanel.Size.Width - 2 * originalOffset, lblOKCount.Size.Height, true);
                            nLabelY += offsetErr + 3;
                        }
                    }
                    var offsetY = AddLabel(originalOffset, nLabelY, gatewayInfo.ErrorMessage, "lblError", ContentAlignment.TopLeft, false, customPanel.Size.Width - 2 * originalOffset, lblOKCount.Size.Height, true);
                    nLabelY += offsetY + 3;
                }

            }

            // PaymentsExtInformationLink is read through Length, so it must not be null; the click
            // handler later checks that it is a usable web address.
            if (gatewayInfo.PaymentsExtInformationLink.Length > 0)
            {
                errorDetailsExist = true;
                nLabelY += 8;
                linkLabel1.Location = new Point(originalOffset, nLabelY);
                linkLabel1.Text = gatewayInfo.PaymentsExtInformationLinkName;
                nLabelY += 16;
                }
            else
            {
                linkLabel1.Visible = false;        
            }

            // When no detail section was shown, the count label gets a summary text: "all
            // payments" for a successful response, "unknown" for a partial acceptance, and nothing
            // otherwise.
            if (errorDetailsExist == false)
            {
                if (gatewayInfo.BankGatewayResponse == BankGatewayResponse.ResponseOkay)
                {
                    lblOKCountTitle.Visible = true;
                    lblOKCount.Visible = true;
                    lblOKCount.Text = Strings.AllPayments;
                }
                else if (gatewayInfo.PaymentsPartiallyAccepted == true)
                {
                    lblOKCountTitle.Visible = true;
                    lblOKCount.Visible = true;
                    lblOKCount.Text = Strings.Unknown;
                }
            }
            
            // The icon follows the overall result: the okay image, the system warning icon for
            // partial acceptance, or the system error icon.
            if (gatewayInfo.BankGatewayResponse == BankGatewayResponse.ResponseOkay)
            {
                pbIcon.Image = Images.okay_icon;
            }
            else if (gatewayInfo.PaymentsPartiallyAccepted == true)
            {
                pbIcon.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
            }
            else
            {
                pbIcon.Image = System.Drawing.SystemIcons.Error.ToBitmap();
            }
            // For clearing number "767" with a successful response, the count labels are replaced
            // by a read-only hint text box placed at the current cursor.
            if (valnerelClearingNo == "767" && gatewayInfo.BankGatewayResponse == BankGatewayResponse.ResponseOkay)
            {
                lblOKCountTitle.Visible = false;
                lblOKCount.Visible = false;
                var offsetY = AddTextBox(originalOffset, nLabelY, Strings.EVVIZAHint, "tbEVVIZAText", HorizontalAlignment.Left, false, customPanel.Size.Width - 2 * originalOffset, lblOKCount.Size.Height, true, true, true, true);
                nLabelY += offsetY + 3;
            }

            // The panel height becomes the final cursor; for example, with the panel at y 10 and a
            // cursor of 200, the buttons go to y 220, and a 30-pixel OK button makes the client
            // height 260.
            customPanel.Size = new Size(customPanel.Size.Width, nLabelY);
            btnOK.Location = new Point(btnOK.Location.X, customPanel.Location.Y + customPanel.Size.Height + 10);
            btnServerResponse.Location = new Point(btnServerResponse.Location.X, customPanel.Location.Y + customPanel.Size.Height + 10);
            ClientSize = new Size(ClientSize.Width, btnOK.Location.Y + btnOK.Size.Height + 10);
            // Centered after the height is final so the grown dialog stays centered on its owner.
            CenterToParent();
            // Vertically centers the icon in the panel; a 48-pixel icon in the 200-pixel panel
            // above lands at (200 - 48) / 2 + 10 = 86.
            pbIcon.Location = new Point(pbIcon.Location.X, (customPanel.Size.Height - pbIcon.Size.Height) / 2 + customPanel.Location.Y);

            // The raw server response button is offered only for failed or partial results that
            // carry a response and have it enabled.
            if (String.IsNullOrEmpty(gatewayInfo.ServerResponse) 
                || gatewayInfo.BankGatewayResponse == BankGatewayResponse.ResponseOkay
                || gatewayInfo.ShowServerResponse == false)
            {
                btnServerResponse.Visible = false;
                btnServerResponse.Enabled = false;
            }
            // The save button keeps its designer x position and only takes the OK button's new
            // vertical position.
            btnSaveProtocol.Top = btnOK.Top;
        }

        private void btnServerResponse_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(gatewayInfo.ServerResponse))
            {
                // Uppercased only for detection; the file is written from the original text.
                var content = gatewayInfo.ServerResponse.ToUpper();
                var ext = ".txt";
                // An HTML marker is checked before an XML declaration, so a response with both is
                // saved as .html; anything else becomes .txt.
                if (content.IndexOf("<HTML") >= 0)
                {
                    ext = ".html";
                }
                else if (content.IndexOf("<?XML") >= 0)
                {
                    ext = ".xml";
                }
                // A fixed file name in the prepared temp folder, so each click overwrites the
                // previous response file.
                var path = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "ServerResponse" + ext);
                File.WriteAllText(path, gatewayInfo.ServerResponse, DefaultFileEncoding);
                // Opens the file with whatever program the shell associates with its extension.
                Process.Start(path);
            }
        }

        /// <summary>
        /// Adds a label to the panel at the given position and returns its final height so callers
        /// can advance the y cursor.
        /// </summary>
        private int AddLabel(int nLocationX,int nLocationY, string text, string name, ContentAlignment align, bool bold, int width, int height, bool autoSize = false)
        {
            var lb = new Label();
            lb.Location = new Point(nLocationX, nLocationY);
            lb.Text = text;
            lb.Size = new Size(width, height);
            lb.Name = name;
            lb.TextAlign = align;
            // With autoSize, the given width and height are only a starting point and are replaced
            // by the label's preferred size for its text.
            if (autoSize == true)
            {
                lb.AutoSize = autoSize;
                var newSize = lb.GetPreferredSize(lb.Size);
                lb.Size = newSize;
            }
            if (bold == true)
            {
                // The bold font is derived from the label's current font, keeping its family and
                // size.
                lb.Font = new Font(lb.Font, FontStyle.Bold);
            }
            this.customPanel.Controls.Add(lb);
            return lb.Size.Height;
        }

        /// <summary>
        /// Adds a text box to the panel in the same way as AddLabel and returns its height;
        /// read-only, multi-line and word-wrap settings are passed through.
        /// </summary>
        private int AddTextBox(int nLocationX, int nLocationY, string text, string name, HorizontalAlignment align, bool bold, int width, int height, bool autoSize, bool isReadonly = false, bool multiline = false, bool wordWrap = false)
        {
            var tb = new TextBox();
            tb.Location = new Point(nLocationX, nLocationY);
            tb.Text = text;
            tb.Size = new Size(width, height);
            tb.Name = name;
            tb.TextAlign = align;
            tb.ReadOnly = isReadonly;
            tb.Multiline = multiline;
            tb.WordWrap = wordWrap;
            // With autoSize, the preferred size is requested with the starting size as the
            // proposed bounds before the box is sized to it.
            if (autoSize == true)
            {
                tb.AutoSize = autoSize;
                var newSize = tb.GetPreferredSize(tb.Size);
                tb.Size = newSize;
            }
            if (bold == true)
            {
                tb.Font = new Font(tb.Font, FontStyle.Bold);
            }
            this.customPanel.Controls.Add(tb);
            return tb.Size.Height;
        }
        
        /// <summary>
        /// Lays out the header: the bank name is centered horizontally, the contract line goes
        /// below it, and nLabelY receives the y position where the body starts.
        /// </summary>
        private void LoadBankLogoAndName(ref int nLabelY)
        {
            // The caller's value is ignored; the start position is computed only from the header.
            nLabelY = 0;

            try
            {
                // A failed lookup is swallowed below, leaving the name empty while the layout
                // continues.
                var bankName = BankClearing.Instance.GetBankName(valnerelClearingNo);
                lblBankName.Text = bankName;
                // In both branches the picture box is shrunk to zero at (5, 10), so the name
                // always starts at y 15.
                pictureBox2.Location = new Point(5, 10);
                pictureBox2.Size = new Size(0, 0);
            }
            catch (Exception)
            {
                pictureBox2.Location = new Point(5, 10);
                pictureBox2.Size = new Size(0, 0);
            }
            // Centering uses the label's current size; for example, a 400-pixel panel and a
            // 200-pixel label give x 100.
            lblBankName.Location = new Point((customPanel.Size.Width - lblBankName.Size.Width) / 2, pictureBox2.Location.Y + pictureBox2.Size.Height + 5);
            // Default body start is 15 pixels below the bank name; it moves below the contract
            // only when a contract number is shown.
            nLabelY = lblBankName.Location.Y + lblBankName.Size.Height + 15;

            if (gatewayInfo.ContractNumber != null && gatewayInfo.ContractNumber.Length > 0)
            {
                // Strings.ContractNumber is a format string with the contract number in place of
                // its first placeholder.
                lblContract.Text = string.Format(Strings.ContractNumber, gatewayInfo.ContractNumber);
            }
            else
            {
                lblContract.Text = string.Empty;
            }
            // The contract label is positioned even when empty, but the body start is only moved
            // when it has text.
            lblContract.Location = new Point((customPanel.Size.Width - lblContract.Size.Width) / 2, lblBankName.Location.Y + lblBankName.Size.Height + 5);
            if (gatewayInfo.ContractNumber != null && gatewayInfo.ContractNumber.Length > 0)
            {
                nLabelY = lblContract.Location.Y + lblContract.Size.Height + 15;
            }
        }
        #endregion

        private void btnSaveProtocol_Click(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "XML Format|*.xml";
                sfd.Title = Strings.SaveProtocolTitle;
                // The dialog result is not checked; a cancelled dialog is instead caught by the
                // empty file name test below.
                sfd.ShowDialog();

                if (!string.IsNullOrWhiteSpace(sfd.FileName))
                {
                    // OpenFile creates or overwrites the chosen file, which is then closed by the
                    // using block.
                    using (FileStream fs = (FileStream)sfd.OpenFile())
                    {
                        // The whole response bag, including counts and any error table, is written
                        // as XML, so its type must be serializable by XmlSerializer.
                        XmlSerializer xs = new XmlSerializer(typeof(CommonResponseBag));
                        xs.Serialize(fs, gatewayInfo);
                        fs.Close();
                    }
                }
            }
        }
    }
}
