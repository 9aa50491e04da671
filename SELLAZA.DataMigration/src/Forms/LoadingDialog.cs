/*
 * Shows a small, always-on-top progress window with a message label and a progress bar, driven
 * from the calling thread. Each property setter repaints at once and then pumps pending window
 * messages, so updates appear even while the caller keeps the UI thread busy. Callers construct
 * it, call Start, set Message and Value as work advances, then call CloseProgressDialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SELLAZA.DataMigration.Forms
{
    public class LoadingDialog : Form
    {
        /// <summary>
        /// This flag is ORed into the window class style in CreateParams to disable the title bar's
        /// close button.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        private IContainer components;
        private ProgressBar loadingBar;
        private Label lbMessage;

        public int Value
        {
            get
            {
                return loadingBar.Value;
            }
            set
            {
                // Assigning a value outside the bar's Minimum to Maximum range throws before any
                // repaint happens.
                loadingBar.Value = value;
                Invalidate();
                Refresh();

                loadingBar.Invalidate();
                loadingBar.Refresh();

                // Blocks the calling thread for 300 ms on every assignment, including the Value =
                // 0 in the constructor.
                Thread.Sleep(300);

                Application.DoEvents();
            }
        }
        public string Message
        {
            get
            {
                return lbMessage.Text;
            }
            set
            {
                lbMessage.Text = value;
                Invalidate();
                Refresh();

                lbMessage.Invalidate();
                lbMessage.Refresh();

                Application.DoEvents();
            }
        }

        public LoadingDialog(string message)
        {
            InitializeComponent();
            // Message is set before Value so the text is painted before the 300 ms pause in the
            // Value setter.
            Message = lbMessage.Text = message;
            Value = 0;
        }

        public void Start()
        {
            TopMost = true;
            // Show is non-modal and returns at once, so the caller keeps control and drives the
            // updates itself.
            Show();
        }

        public void CloseProgressDialog()
        {
            Close();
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
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
    }
}
