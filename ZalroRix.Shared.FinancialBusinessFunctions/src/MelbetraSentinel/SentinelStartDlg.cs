/*
 * Shows a short hint dialog with only a Cancel button and closes itself with OK after about 10
 * seconds. Load fills the resource title with the bank name and the hint with the wording, then
 * starts a 200 ms timer and a stopwatch. Pressing Cancel or Escape ends it with Cancel instead.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal class SentinelStartDlg : Form
    {
        private string bankName;
        private string wordingSentinel;
        private Stopwatch stopwatch;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Timer timer1;

        internal SentinelStartDlg(string bankName, string wordingSentinel)
        {
            this.InitializeComponent();
            this.bankName = bankName;
            this.wordingSentinel = wordingSentinel;
        }

        /// <summary>
        /// Null values become empty strings before they are formatted in as {0}.
        /// </summary>
        private void MelbetraSentinelStart_Load(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.bankName))
            {
                this.bankName = String.Empty;
            }
            if (String.IsNullOrEmpty(this.wordingSentinel))
            {
                this.wordingSentinel = String.Empty;
            }
            this.Text = string.Format(this.Text, this.bankName);
            lblHint.Text = string.Format(lblHint.Text, this.wordingSentinel);

            this.timer1.Tick += TimerEvent_Activate;
            this.timer1.Interval = 200;  // Timer wird alle 0.2 Sekunden gestartet
            this.timer1.Start();
            this.stopwatch = new Stopwatch();
            this.stopwatch.Start();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Each tick only checks the stopwatch. The first tick after 10,000 ms detaches itself and
        /// closes with OK, so OK means the wait ran out, not that anything was confirmed.
        /// </summary>
        private void TimerEvent_Activate(Object myObject, EventArgs myEventArgs)
        {
            if (this.stopwatch.ElapsedMilliseconds > 10000L)    // 10 Sekunden
            {
                this.timer1.Stop();
                this.timer1.Tick -= TimerEvent_Activate;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SentinelStartDlg));
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblHint = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.Name = "lblHint";
            // 
            // SentinelStartDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SentinelStartDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.MelbetraSentinelStart_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
