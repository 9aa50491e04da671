/*
 * Asks the user for a password in a fixed dialog placed next to another program's window. Load
 * turns the resource title and hint into format strings filled with the bank name, the wording and
 * the product title. It hides the error label unless the caller asked for it, then blocks up to 30
 * seconds waiting for the window titled "Offline-Tool Zugriff" and places itself beside it. For
 * its first 5 seconds the dialog keeps re-activating itself every 200 ms. The caller reads
 * Password after the dialog has closed with OK, which only happens when the password is non-empty.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.SDK;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    internal class SentinelPasswordDlg : Form
    {
        /// <summary>
        /// Null or empty on entry, this becomes an empty string during Load; it is formatted into
        /// the title as {0}.
        /// </summary>
        private string bankName;
        private string wordingSentinel;
        private bool showError;
        /// <summary>
        /// Started in Load; it measures the 5-second window in which the timer re-activates the
        /// dialog.
        /// </summary>
        private Stopwatch stopwatch;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHint1;
        private System.Windows.Forms.Label lblHint2;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Timer timer1;
        private enum WindowPosition
        {
            LeftToSentinel = 1,
            RightToSentinel = 2,
            AboveSentinel = 3,
            BelowSentinel = 4,
            RightLowerMonitorCorner = 5,
        }

        /// <summary>
        /// Only stores the values; nothing is formatted until Load runs, so the resource texts
        /// still hold their placeholders here.
        /// </summary>
        internal SentinelPasswordDlg(string bankName, string wordingSentinel, bool showError)
        {
            this.InitializeComponent();
            this.bankName = bankName;
            this.wordingSentinel = wordingSentinel;
            this.showError = showError;
        }

        private void MelbetraSentinelPassword_Load(object sender, EventArgs e)
        {
            // Null is turned into an empty string before the value reaches string.Format.
            if (string.IsNullOrEmpty(bankName))
            {
                bankName = string.Empty;
            }
            if (string.IsNullOrEmpty(wordingSentinel))
            {
                wordingSentinel = string.Empty;
            }
            string productTitle = Core.Utilities.GetProductTitle();
            this.Text = string.Format(this.Text, bankName);
            // The hint takes the wording as {0} and the product title as {1}; the title line above
            // takes the bank name as {0}.
            lblHint1.Text = string.Format(lblHint1.Text, wordingSentinel, productTitle);
            if (!showError)
            {
                lblError.Hide();
            }
            // Runs on the UI thread before the form is first shown, so a missing external window
            // holds up Load for up to 30 seconds.
            SetWindowPositionNearOfflineToolAccessWindow();
            // Every 200 ms tick calls Activate until 5000 ms have passed, which comes to about 25
            // re-activations.
            timer1.Tick += new EventHandler(TimerEvent_Activate);
            timer1.Interval = 200;
            timer1.Start();
            stopwatch = new Stopwatch();
            stopwatch.Start();
            // Blocks the UI thread for one second before Focus is requested.
            Thread.Sleep(1000);
            this.Focus();
        }

        private void TimerEvent_Activate(Object myObject, EventArgs myEventArgs)
        {
            this.Activate();
            // The tick that first sees more than 5000 ms stops the timer and detaches this
            // handler, so later Load work cannot stack ticks.
            if (this.stopwatch.ElapsedMilliseconds > 5000L)
            {
                timer1.Stop();
                timer1.Tick -= new EventHandler(TimerEvent_Activate);
            }
        }

        /// <summary>
        /// Tries the slots in the order right, below, left, above, and takes the first that lies
        /// fully inside the monitor's working area. Only when all four fail does it try the
        /// lower-right corner, which is also subject to the fit test. Nothing is moved if the
        /// window was not found, its rectangle could not be read, or no monitor was matched.
        /// </summary>
        private void SetWindowPositionNearOfflineToolAccessWindow()
        {
            int windowHandle = WaitForSentinelWindow();
            if (windowHandle != 0)
            {
                IntPtr ptr = new IntPtr(windowHandle);
                User32.ShowWindow(ptr, 9);
                Rectangle rectangle = new Rectangle();
                if (User32.GetWindowRect(ptr, ref rectangle))
                {
                    // The dialog's own bounds, taken from its current Location and size before any
                    // move.
                    Rectangle rectangle2 = new Rectangle(this.Location.X, this.Location.Y, this.Width, this.Height);
                    Rectangle? nullable = GetWindowRectMonitorOfSentinelWindow(rectangle);
                    if (nullable.HasValue && !(MoveWindow(nullable.Value, rectangle, rectangle2, WindowPosition.RightToSentinel) || MoveWindow(nullable.Value, rectangle, rectangle2, WindowPosition.BelowSentinel) || MoveWindow(nullable.Value, rectangle, rectangle2, WindowPosition.LeftToSentinel) || MoveWindow(nullable.Value, rectangle, rectangle2, WindowPosition.AboveSentinel)))
                    {
                        MoveWindow(nullable.Value, rectangle, rectangle2, WindowPosition.RightLowerMonitorCorner);
                    }
                }
            }
        }

        /// <summary>
        /// Polls FindWindow for the exact title every 100 ms and returns on the first hit. It gives
        /// up once 30,000 ms have passed since the first attempt and returns 0 if the window never
        /// appeared.
        /// </summary>
        private int WaitForSentinelWindow()
        {
            int hwnd = 0;
            DateTime now = DateTime.Now;
            int elapsedMilliseconds = 0;
            do
            {
                hwnd = User32.FindWindow(null, "Offline-Tool Zugriff");
                if (hwnd == 0)
                {
                    Thread.Sleep(100);
                    elapsedMilliseconds = (int)(DateTime.Now - now).TotalMilliseconds;
                    continue;
                }
            }
            while (hwnd == 0 && elapsedMilliseconds < 30000);
            return hwnd;
        }

        /// <summary>
        /// Prefers the working area of a screen that holds the external window's bottom-right
        /// corner and falls back to one holding its top-left corner. Bounds are inclusive, and if
        /// several screens match, the last one in AllScreens wins. Example: monitors at X 0..1920
        /// and 1920..3840, window at X=1800 with width 300: the top-left corner is on the first
        /// monitor, the bottom-right (2100) is on the second, so the second is returned.
        /// </summary>
        private Rectangle? GetWindowRectMonitorOfSentinelWindow(Rectangle windowRectSentinelWindow)
        {
            Screen[] allScreens = Screen.AllScreens;
            Rectangle? nullable = null;
            Rectangle? nullable2 = null;
            foreach (Screen screen in allScreens)
            {
                if (screen.WorkingArea.X <= windowRectSentinelWindow.X && screen.WorkingArea.X + Math.Abs(screen.WorkingArea.Width) >= windowRectSentinelWindow.X && screen.WorkingArea.Y <= windowRectSentinelWindow.Y && screen.WorkingArea.Y + Math.Abs(screen.WorkingArea.Height) >= windowRectSentinelWindow.Y)
                {
                    nullable = screen.WorkingArea;
                }
                if (screen.WorkingArea.X <= windowRectSentinelWindow.X + Math.Abs(windowRectSentinelWindow.Width) && screen.WorkingArea.X + Math.Abs(screen.WorkingArea.Width) >= windowRectSentinelWindow.X + Math.Abs(windowRectSentinelWindow.Width) && screen.WorkingArea.Y <= windowRectSentinelWindow.Y + Math.Abs(windowRectSentinelWindow.Height) && screen.WorkingArea.Y + Math.Abs(screen.WorkingArea.Height) >= windowRectSentinelWindow.Y + Math.Abs(windowRectSentinelWindow.Height))
                {
                    nullable2 = screen.WorkingArea;
                }
            }
            if (nullable2 != null)
            {
                return nullable2;
            }
            if (nullable != null)
            {
                return nullable;
            }
            return null;
        }

        /// <summary>
        /// Computes a candidate location with a 10 px gap. Left and right placements align the
        /// bottom edges, above and below align the left edges. Example for RightToSentinel:
        /// external X=100, W=400, Y=50, H=300 and own size 250x150 give X=510 and Y=50+300-150=200.
        /// The dialog is moved only if every edge is inside the monitor area, and the method
        /// returns whether it moved.
        /// </summary>
        private bool MoveWindow(Rectangle windowRectMonitorOfSentinelWindow, Rectangle windowRectSentinelWindow, Rectangle windowRectOwnWindow, WindowPosition windowPosition)
        {
            Rectangle rectangle = new Rectangle();
            switch (windowPosition)
            {
                case WindowPosition.LeftToSentinel:
                    rectangle.X = windowRectSentinelWindow.X - Math.Abs(windowRectOwnWindow.Width) - 10;
                    rectangle.Y = windowRectSentinelWindow.Y + Math.Abs(windowRectSentinelWindow.Height) - Math.Abs(windowRectOwnWindow.Height);
                    break;

                case WindowPosition.RightToSentinel:
                    rectangle.X = windowRectSentinelWindow.X + Math.Abs(windowRectSentinelWindow.Width) + 10;
                    rectangle.Y = windowRectSentinelWindow.Y + Math.Abs(windowRectSentinelWindow.Height) - Math.Abs(windowRectOwnWindow.Height);
                    break;

                case WindowPosition.AboveSentinel:
                    rectangle.X = windowRectSentinelWindow.X;
                    rectangle.Y = windowRectSentinelWindow.Y - Math.Abs(windowRectOwnWindow.Height) - 10;
                    break;

                case WindowPosition.BelowSentinel:
                    rectangle.X = windowRectSentinelWindow.X;
                    rectangle.Y = windowRectSentinelWindow.Y + Math.Abs(windowRectSentinelWindow.Height) + 10;
                    break;

                case WindowPosition.RightLowerMonitorCorner:
                    // Puts the dialog 10 px in from the right and bottom edges of the working
                    // area.
                    rectangle.X = windowRectMonitorOfSentinelWindow.X + Math.Abs(windowRectMonitorOfSentinelWindow.Width) - windowRectOwnWindow.Width - 10;
                    rectangle.Y = windowRectMonitorOfSentinelWindow.Y + Math.Abs(windowRectMonitorOfSentinelWindow.Height) - windowRectOwnWindow.Height - 10;
                    break;
            }
            // The candidate keeps the dialog's size so that the edge tests below check its full
            // extent.
            rectangle.Width = windowRectOwnWindow.Width;
            rectangle.Height = windowRectOwnWindow.Height;
            // determine fit to a monitor
            bool fit = true;
            if ((windowRectMonitorOfSentinelWindow.X > rectangle.X) || (windowRectMonitorOfSentinelWindow.X + Math.Abs(windowRectMonitorOfSentinelWindow.Width) < rectangle.X))
            {
                fit = false;
            }
            if ((windowRectMonitorOfSentinelWindow.X > rectangle.X + Math.Abs(rectangle.Width)) || (windowRectMonitorOfSentinelWindow.X + Math.Abs(windowRectMonitorOfSentinelWindow.Width) < rectangle.X + Math.Abs(rectangle.Width)))
            {
                fit = false;
            }
            if ((windowRectMonitorOfSentinelWindow.Y > rectangle.Y) || (windowRectMonitorOfSentinelWindow.Y + Math.Abs(windowRectMonitorOfSentinelWindow.Height) < rectangle.Y))
            {
                fit = false;
            }
            if ((windowRectMonitorOfSentinelWindow.Y > rectangle.Y + Math.Abs(rectangle.Height)) || (windowRectMonitorOfSentinelWindow.Y + Math.Abs(windowRectMonitorOfSentinelWindow.Height) < rectangle.Y + Math.Abs(rectangle.Height)))
            {
                fit = false;
            }
            // move window to position
            if (fit)
            {
                // Manual start position makes WinForms keep the Location set here when the form is
                // shown.
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(rectangle.X, rectangle.Y);
                // TopMost stays set until OK with a password or Cancel clears it.
                this.TopMost = true;
            }
            return fit;
        }

        /// <summary>
        /// The text box upper-cases input, so the value is returned in upper case.
        /// </summary>
        internal string Password => tbPassword.Text;

        /// <summary>
        /// Also triggered by Enter, since btnOk is the AcceptButton. An empty password shows a
        /// warning box and leaves the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Password))
            {
                this.TopMost = false;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            else
            {
                MessageBox.Show(ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel.SentinelResource.ErrorPasswordEmptyText, ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel.SentinelResource.ErrorPasswordEmptyCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Also triggered by Escape, since btnCancel is the CancelButton. It drops TopMost before
        /// closing with Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.TopMost = false;
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Disposing the component container also disposes timer1, which was created inside it.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SentinelPasswordDlg));
            this.lblHint1 = new System.Windows.Forms.Label();
            this.lblHint2 = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblHint1
            // 
            resources.ApplyResources(this.lblHint1, "lblHint1");
            this.lblHint1.Name = "lblHint1";
            // 
            // lblHint2
            // 
            resources.ApplyResources(this.lblHint2, "lblHint2");
            this.lblHint2.Name = "lblHint2";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // tbPassword
            // 
            this.tbPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbPassword, "tbPassword");
            this.tbPassword.Name = "tbPassword";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, "lblError");
            this.lblError.Name = "lblError";
            // 
            // SentinelPasswordDlg
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblHint2);
            this.Controls.Add(this.lblHint1);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SentinelPasswordDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.MelbetraSentinelPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
