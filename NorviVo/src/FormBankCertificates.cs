/*
 * Shows a bank's data and its certificate text, both taken from Config, and lets the user accept
 * the certificates. DisplayContent runs on Load and again after each accept. Each run re-reads the
 * acceptance state through an out parameter and greys out the accept button once that state is
 * true. The caller must assign Config before the form is shown, then read IsKeyAccepted after the
 * form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace NorviVo
{
    public class FormBankCertificates : Form
    {
        /// <summary>
        /// Filled only through the out parameter in DisplayContent, so it stays false if the form
        /// never loads.
        /// </summary>
        private bool isKeyAccepted = false;
        private string cultureInfo;

        private IContainer components = null;
        private TextBox textBoxBankDaten;
        private Label label1;
        private Button buttonAcceptKeys;
        private Button buttonCancel;
        private TextBox textBoxSchluesseldaten;
        private Label label2;

        private void FormBankCertificates_Load(object sender, EventArgs e)
        {
            DisplayContent();
        }

        /// <summary>
        /// After AcceptKey changes Config, the redisplay fetches the new flag, which disables this
        /// button and updates IsKeyAccepted.
        /// </summary>
        private void ButtonAcceptKeys_Click(object sender, EventArgs e)
        {
            // Wenn Anzeige gelesen: als gelesen kennzeichnen
            Config.AcceptKey();

            // Korrekte Kennzeichnung der Schlüssel auf der Oberfläche
            DisplayContent();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DisplayContent()
        {
            // Anzeige der Infos zu den Schlüsseln des FI (Kreditinstitutes)
            textBoxBankDaten.Text = Config.GetBankDaten4TextBox();

            // Anzeige der theoretisch verfügbaren Schlüssel der Bank
            string bankKeys = Config.GetCertificateData4TextBox(out isKeyAccepted);

            // Control is readonly. This allows to mark it in blue.
            // User can scroll the content, work on special letters to copy them and so on.
            textBoxSchluesseldaten.Text = bankKeys;

            // Schaltfläche 'Akzeptieren' ausgrauen, wenn die Schlüsseldaten akzeptiert wurden.
            buttonAcceptKeys.Enabled = !isKeyAccepted;

            // Set focus to the 'Cancel' button so the 'Enter' key will never acciedentaly press the 'Accept' button.
            buttonCancel.Focus();
        }

        /// <summary>
        /// Load calls DisplayContent, which uses this without a null check, so it must be set
        /// before the form is shown.
        /// </summary>
        internal ClassClientConfiguration Config { get; set; }

        ///////////////////////////////////////////////////////////////////////////////////////
        // Konstruktor initialisiert das Formular

        public FormBankCertificates(string cultureInfo)
        {
            this.cultureInfo = cultureInfo;
            // A null or empty name keeps the thread's current culture; an unknown name makes the
            // CultureInfo constructor throw.
            if (!string.IsNullOrEmpty(cultureInfo))
            {
                // The culture is set on the whole calling thread, so forms and formatting that
                // come after this form use it too.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture
                    = new CultureInfo(cultureInfo);
            }

            InitializeComponent();
        }

        /// <summary>
        /// Meant to be read after the dialog closes; it reports the value from the last
        /// DisplayContent run.
        /// </summary>
        public bool IsKeyAccepted()
        {
            return isKeyAccepted;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxBankDaten = new TextBox();
            this.label1 = new Label();
            this.buttonAcceptKeys = new Button();
            this.buttonCancel = new Button();
            this.textBoxSchluesseldaten = new TextBox();
            this.label2 = new Label();
            this.SuspendLayout();
            //
            // textBoxBankDaten
            //
            this.textBoxBankDaten.BackColor = SystemColors.ControlLightLight;
            this.textBoxBankDaten.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            this.textBoxBankDaten.Location = new Point(91, 12);
            this.textBoxBankDaten.Multiline = true;
            this.textBoxBankDaten.Name = "textBoxBankDaten";
            this.textBoxBankDaten.ReadOnly = true;
            this.textBoxBankDaten.Size = new Size(351, 125);
            this.textBoxBankDaten.TabIndex = 1;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(71, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Finanzinstitut:";
            //
            // buttonAcceptKeys
            //
            this.buttonAcceptKeys.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAcceptKeys.ImeMode = ImeMode.NoControl;
            this.buttonAcceptKeys.Location = new Point(402, 415);
            this.buttonAcceptKeys.Name = "buttonAcceptKeys";
            this.buttonAcceptKeys.Size = new Size(128, 23);
            this.buttonAcceptKeys.TabIndex = 3;
            this.buttonAcceptKeys.Text = "Zertifikate akzeptieren";
            this.buttonAcceptKeys.UseVisualStyleBackColor = true;
            this.buttonAcceptKeys.Click += new EventHandler(this.ButtonAcceptKeys_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.ImeMode = ImeMode.NoControl;
            this.buttonCancel.Location = new Point(536, 415);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(128, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Schliessen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            //
            // textBoxSchluesseldaten
            //
            this.textBoxSchluesseldaten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxSchluesseldaten.BackColor = SystemColors.ControlLightLight;
            this.textBoxSchluesseldaten.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxSchluesseldaten.Location = new Point(91, 143);
            this.textBoxSchluesseldaten.Multiline = true;
            this.textBoxSchluesseldaten.Name = "textBoxSchluesseldaten";
            this.textBoxSchluesseldaten.ReadOnly = true;
            this.textBoxSchluesseldaten.ScrollBars = ScrollBars.Both;
            this.textBoxSchluesseldaten.Size = new Size(573, 266);
            this.textBoxSchluesseldaten.TabIndex = 4;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.ImeMode = ImeMode.NoControl;
            this.label2.Location = new Point(14, 146);
            this.label2.Name = "label2";
            this.label2.Size = new Size(57, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Zertifikate:";
            //
            // FormBankCertificates
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(676, 450);
            this.Controls.Add(this.buttonAcceptKeys);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxSchluesseldaten);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxBankDaten);
            this.Controls.Add(this.label1);
            this.Name = "FormBankCertificates";
            this.Text = "EBICS Öffentliche Zertifikate Finanzinstitut";
            this.Load += new EventHandler(this.FormBankCertificates_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
