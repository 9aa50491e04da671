/*
 * Asks for a file to sign and a free target name for the signature. After the form closes, the
 * caller reads okPressed, sourceFile and targetFile. A target name is proposed after construction
 * and after each browse by counting up until no file of that name exists. Create-and-save sets
 * okPressed only when the source exists and the target does not; cancel clears all three values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace NorviVo
{
    public class FormCreateAndSaveSignature1 : Form
    {
        public bool okPressed = false;

        public string sourceFile = String.Empty;

        public string targetFile = String.Empty;

        private IContainer components = null;
        private Label label1;
        private Button buttonBrowse;
        private TextBox textBoxPainFile;
        private Label label2;
        private TextBox textBoxTargetFile;
        private Button buttonCreateAndSave;
        private Button buttonCancel;


        public FormCreateAndSaveSignature1()
        {
            InitializeComponent();
            // This runs after InitializeComponent because it needs the default source path already
            // placed in the text box.
            SetTargetFilename();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            var fd = new OpenFileDialog();
            fd.CheckFileExists = true;
            fd.Filter = Properties.Resources.AlleDateien + " (*.*)|*.*";
            fd.DefaultExt = "*.xml";
            fd.Multiselect = false;
            fd.Title = "Datei zum Signieren suchen";
            if (DialogResult.OK != fd.ShowDialog(this))
                return;
            textBoxPainFile.Text = fd.FileName;
            SetTargetFilename();
        }


        private void SetTargetFilename()
        {
            // Braces in the path are doubled so that string.Format replaces only {0}. For example,
            // c:\_transfer\pain.001.xml with #1 already on disk yields pain.001.xml.#2.sig.xml.
            string baseFilename = textBoxPainFile.Text.Replace("{", "{{").Replace("}", "}}") + ".#{0}.sig.xml";
            int counter = 0;
            string filename = String.Empty;
            // The counter starts at 1 and rises until a name is free, so the result never names an
            // existing file at the time of the check.
            do
            {
                counter++;
                filename = string.Format(baseFilename, counter);
            } while (File.Exists(filename));

            textBoxTargetFile.Text = filename;
        }


        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cleared so the caller gets no paths after a cancel. The Escape key also comes here,
            // because this button is the CancelButton.
            sourceFile = targetFile = String.Empty;
            okPressed = false;
            Close();
        }

        private void buttonCreateAndSave_Click(object sender, EventArgs e)
        {
            sourceFile = textBoxPainFile.Text;
            targetFile = textBoxTargetFile.Text;

            // Reset first so that either validation failure below leaves the form open with
            // okPressed false.
            okPressed = false;
            if (!File.Exists(sourceFile))
            {
                MessageBox.Show("Cannot find source file '" + sourceFile + "'. Cannot create signature."
                    , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (File.Exists(targetFile))
            {
                MessageBox.Show("Target file already exists '" + targetFile + "'.\r\nPlease choose another name."
                    , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            okPressed = true;
            Close();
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
            this.label1 = new Label();
            this.buttonBrowse = new Button();
            this.textBoxPainFile = new TextBox();
            this.label2 = new Label();
            this.textBoxTargetFile = new TextBox();
            this.buttonCreateAndSave = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(129, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Erstelle Signatur für Datei:";
            //
            // buttonBrowse
            //
            this.buttonBrowse.Location = new Point(610, 23);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse ...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            //
            // textBoxPainFile
            //
            this.textBoxPainFile.Location = new Point(12, 25);
            this.textBoxPainFile.Name = "textBoxPainFile";
            this.textBoxPainFile.Size = new Size(592, 20);
            this.textBoxPainFile.TabIndex = 2;
            this.textBoxPainFile.Text = "c:\\_transfer\\pain.001.xml";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 65);
            this.label2.Name = "label2";
            this.label2.Size = new Size(98, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Signatur speichern:";
            //
            // textBoxTargetFile
            //
            this.textBoxTargetFile.Location = new Point(15, 81);
            this.textBoxTargetFile.Name = "textBoxTargetFile";
            this.textBoxTargetFile.Size = new Size(589, 20);
            this.textBoxTargetFile.TabIndex = 4;
            this.textBoxTargetFile.Text = "c:\\_transfer\\pain.001.xml.sig";
            //
            // buttonCreateAndSave
            //
            this.buttonCreateAndSave.Location = new Point(423, 124);
            this.buttonCreateAndSave.Name = "buttonCreateAndSave";
            this.buttonCreateAndSave.Size = new Size(181, 23);
            this.buttonCreateAndSave.TabIndex = 6;
            this.buttonCreateAndSave.Text = "Create Signature && Save";
            this.buttonCreateAndSave.UseVisualStyleBackColor = true;
            this.buttonCreateAndSave.Click += new EventHandler(this.buttonCreateAndSave_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(610, 124);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // FormCreateAndSaveSignature1
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(697, 161);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonCreateAndSave);
            this.Controls.Add(this.textBoxTargetFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxPainFile);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.label1);
            this.Name = "FormCreateAndSaveSignature1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create and Save Signature";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
