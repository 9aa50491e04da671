/*
 * The key-data counterpart of the certificate dialog. It shows the bank's data and its key data
 * from Config, lets the user accept them, and then disables the accept button. Config must be
 * assigned before the form is shown. The constructor sets the thread culture before
 * InitializeComponent, so the resource-based layout loads texts for that culture. The form has no
 * control box, so only its two buttons close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace NorviVo
{
    public class FormBankKeys : Form
    {
        /// <summary>
        /// Set only by DisplayContent's out parameter; it remains false until Load has run.
        /// </summary>
        private bool isKeyAccepted = false;
        private string cultureInfo;

        private IContainer components = null;
        private Label label1;
        private TextBox textBoxBankDaten;
        private Label label2;
        private TextBox textBoxSchluesseldaten;
        private Button buttonCancel;
        private Button buttonAcceptKeys;

        private void ButtonCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The refresh after AcceptKey re-reads the flag, so the button greys out and IsKeyAccepted
        /// turns true.
        /// </summary>
        private void ButtonAcceptKeysClick(object sender, EventArgs e)
        {
            // Wenn Anzeige gelesen: als gelesen kennzeichnen
            Config.AcceptKey();

            // Korrekte Kennzeichnung der Schlüssel auf der Oberfläche
            DisplayContent();
        }

        private void FormBankKeys_Load(object sender, EventArgs e)
        {
            DisplayContent();
        }

        private void DisplayContent()
        {
            // Anzeige der Infos zu den Schlüsseln des FI (Kreditinstitutes)
            textBoxBankDaten.Text = Config.GetBankDaten4TextBox();

            // Anzeige der theoretisch verfügbaren Schlüssel der Bank
            string bankKeys = Config.GetSchluesselDaten4TextBox(out isKeyAccepted);

            // Control is readonly. This allows to mark it in blue.
            // User can scroll the content, work on special letters to copy them and so on.
            textBoxSchluesseldaten.Text = bankKeys;

            // Schaltfläche 'Akzeptieren' ausgrauen, wenn die Schlüsseldaten akzeptiert wurden.
            buttonAcceptKeys.Enabled = !isKeyAccepted;

            // Set focus to the 'Cancel' button so the 'Enter' key will never acciedentaly press the 'Accept' button.
            buttonCancel.Focus();
        }

        /// <summary>
        /// Used without a null check in DisplayContent, so it must be assigned before the form is
        /// shown.
        /// </summary>
        internal ClassClientConfiguration Config { get; set; }

        ///////////////////////////////////////////////////////////////////////////////////////
        // Konstruktor initialisiert das Formular

        public FormBankKeys(string cultureInfo)
        {
            this.cultureInfo = cultureInfo;
            if (!string.IsNullOrEmpty(cultureInfo))
            {
                // ApplyResources in InitializeComponent looks up texts by CurrentUICulture, so
                // this assignment must come first to take effect.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture
                    = new CultureInfo(cultureInfo);
            }

            InitializeComponent();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBankKeys));
            this.label1 = new Label();
            this.textBoxBankDaten = new TextBox();
            this.label2 = new Label();
            this.textBoxSchluesseldaten = new TextBox();
            this.buttonCancel = new Button();
            this.buttonAcceptKeys = new Button();
            this.SuspendLayout();
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // textBoxBankDaten
            //
            resources.ApplyResources(this.textBoxBankDaten, "textBoxBankDaten");
            this.textBoxBankDaten.BackColor = SystemColors.ControlLightLight;
            this.textBoxBankDaten.Name = "textBoxBankDaten";
            this.textBoxBankDaten.ReadOnly = true;
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // textBoxSchluesseldaten
            //
            resources.ApplyResources(this.textBoxSchluesseldaten, "textBoxSchluesseldaten");
            this.textBoxSchluesseldaten.BackColor = SystemColors.ControlLightLight;
            this.textBoxSchluesseldaten.Name = "textBoxSchluesseldaten";
            this.textBoxSchluesseldaten.ReadOnly = true;
            //
            // buttonCancel
            //
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancelClick);
            //
            // buttonAcceptKeys
            //
            resources.ApplyResources(this.buttonAcceptKeys, "buttonAcceptKeys");
            this.buttonAcceptKeys.Name = "buttonAcceptKeys";
            this.buttonAcceptKeys.UseVisualStyleBackColor = true;
            this.buttonAcceptKeys.Click += new EventHandler(this.ButtonAcceptKeysClick);
            //
            // FormBankKeys
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.buttonAcceptKeys);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxSchluesseldaten);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxBankDaten);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBankKeys";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new EventHandler(this.FormBankKeys_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
