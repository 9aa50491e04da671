using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace SELLAZA.ZaldaZo.Forms
{
    /// <summary>
    /// Waits in the background until the Lanrelor base data has been fetched with the licence check
    /// (UserContext.IsLanrelorBaseDataLoaded) and then raises LoadingCompleted. Shown as a dialog,
    /// it keeps the user waiting with its message and closes itself once loading has completed.
    /// </summary>
    public class LoadingDialog : Form
    {
        private const int CP_NOCLOSE_BUTTON = 0x200;

        private IContainer components;
        private ProgressBar loadingBar;
        private Label lbMessage;

        public event EventHandler LoadingCompleted;

        public bool IsCompleted { get; private set; }

        public LoadingDialog(string message)
        {
            InitializeComponent();
            lbMessage.Text = message;
        }

        /// <summary>
        /// Starts the wait; LoadingCompleted is raised once, on a worker thread.
        /// </summary>
        public void LoadModel()
        {
            Task.Run(() =>
            {
                while (!UserContext.Instance.IsLanrelorBaseDataLoaded)
                {
                    Thread.Sleep(200);
                }

                LoadingCompleted?.Invoke(this, EventArgs.Empty);
                IsCompleted = true;

                if (IsHandleCreated)
                {
                    BeginInvoke(new Action(Close));
                }
            });
        }

        private void LoadingDialog_Shown(object sender, EventArgs e)
        {
            // Loading may have completed before the dialog was shown.
            if (IsCompleted)
            {
                Close();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ClassStyle |= CP_NOCLOSE_BUTTON;
                return createParams;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.loadingBar = new System.Windows.Forms.ProgressBar();
            this.lbMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // loadingBar
            // 
            this.loadingBar.Location = new System.Drawing.Point(12, 69);
            this.loadingBar.MarqueeAnimationSpeed = 30;
            this.loadingBar.Name = "loadingBar";
            this.loadingBar.Size = new System.Drawing.Size(260, 30);
            this.loadingBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.loadingBar.TabIndex = 0;
            // 
            // lbMessage
            // 
            this.lbMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMessage.Location = new System.Drawing.Point(12, 19);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(260, 41);
            this.lbMessage.TabIndex = 1;
            // 
            // LoadingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 111);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.loadingBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.LoadingDialog_Shown);
            this.ResumeLayout(false);

        }
    }
}
