/*
 * A small dialog with two checkboxes that choose the signature flags for an upload. Both boxes
 * start checked and are internal, so the caller reads them after the form closes; OK only closes
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    public class FormBtuUploadParameter : Form
    {
        private IContainer components = null;
        private GroupBox groupBox1;
        internal CheckBox checkBoxRequestEDS;
        internal CheckBox checkBoxSignatureFlag;
        private Button buttonOk;

        public FormBtuUploadParameter()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.groupBox1 = new GroupBox();
            this.checkBoxRequestEDS = new CheckBox();
            this.checkBoxSignatureFlag = new CheckBox();
            this.buttonOk = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.checkBoxRequestEDS);
            this.groupBox1.Controls.Add(this.checkBoxSignatureFlag);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(224, 82);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Signature Flags used for this Upload:";
            //
            // checkBoxRequestEDS
            //
            this.checkBoxRequestEDS.AutoSize = true;
            this.checkBoxRequestEDS.Checked = true;
            this.checkBoxRequestEDS.CheckState = CheckState.Checked;
            this.checkBoxRequestEDS.Location = new Point(20, 52);
            this.checkBoxRequestEDS.Name = "checkBoxRequestEDS";
            this.checkBoxRequestEDS.Size = new Size(182, 17);
            this.checkBoxRequestEDS.TabIndex = 1;
            this.checkBoxRequestEDS.Text = "Set 'SignatureFlag@requestEDS'";
            this.checkBoxRequestEDS.UseVisualStyleBackColor = true;
            //
            // checkBoxSignatureFlag
            //
            this.checkBoxSignatureFlag.AutoSize = true;
            this.checkBoxSignatureFlag.Checked = true;
            this.checkBoxSignatureFlag.CheckState = CheckState.Checked;
            this.checkBoxSignatureFlag.Location = new Point(20, 29);
            this.checkBoxSignatureFlag.Name = "checkBoxSignatureFlag";
            this.checkBoxSignatureFlag.Size = new Size(114, 17);
            this.checkBoxSignatureFlag.TabIndex = 0;
            this.checkBoxSignatureFlag.Text = "Set 'SignatureFlag'";
            this.checkBoxSignatureFlag.UseVisualStyleBackColor = true;
            //
            // buttonOk
            //
            this.buttonOk.Location = new Point(242, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);
            //
            // FormBtuUploadParameter
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 103);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBtuUploadParameter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BTU Upload Parameter - Signature Flags";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
