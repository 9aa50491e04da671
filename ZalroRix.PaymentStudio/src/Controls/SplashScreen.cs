/*
 * Shows a borderless splash form that normally runs on its own background thread with its own
 * message loop, so it stays responsive while the main thread starts up. ShowSplashScreen starts
 * that thread and blocks on a ManualResetEvent until the Load handler, or a failed
 * Application.Run, signals it; under Mono the form is shown on the calling thread instead. The
 * Set* property setters store their value and then update the label, marshalling with Invoke when
 * called from another thread; CloseSplashScreen marshals the same way. When SetFade is true, a
 * WinForms timer raises opacity after load and lowers it on close, disposing the form once it is
 * fully transparent; otherwise closing disposes it at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.PaymentStudio.Controls
{
    /// <summary>
    /// Shows a Splash Screen on the screen
    /// </summary>
    public class SplashScreen : System.Windows.Forms.Form
    {
        #region Delegates
        /// <summary>
        /// Update Label Text
        /// </summary>
        private delegate void UpdateLabel();
        /// <summary>
        /// CloseSplash
        /// </summary>
        private delegate void CloseSplash();
        #endregion

        #region Constants
        /// <summary>
        /// Per-tick opacity steps: with the 50 ms interval, fading in by 0.05 from 0 takes about 20
        /// ticks (roughly 1 s), fading out by 0.08 about 13 ticks.
        /// </summary>
        private const double OpacityDecrement = 0.08;
        private const double OpacityIncrement = 0.05;
        private const int TimerInterval = 50;
        #endregion

        #region Variables
        /// <summary>
        /// True while fading in, false while fading out; set by SplashScreen_Load and HideSplash
        /// and read by SplashTimer_Tick.
        /// </summary>
        private bool FadeMode;
        private bool FadeInOut;
        private Image BGImage;
        private string Information;
        private string Status;
        private string Title;
        /// <summary>
        /// Owns the splash form's message loop; not created on the Mono path.
        /// </summary>
        private Thread SplashScreenThread;
        private Color TransparentKey;
        private Label lblVersion;
        private Label lblStatus;
        /// <summary>
        /// A WinForms timer ticks on the thread running the form's message loop, so fade changes
        /// happen on the splash thread.
        /// </summary>
        private System.Windows.Forms.Timer SplashTimer;
        private Label label2;
        private Label label1;
        private Label lblTitle;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Properties
        /// <summary>
        /// Information text on lblVersion
        /// </summary>
        public string SetInfo
        {
            get
            {
                return Information;
            }
            set
            {
                // Stored before the label update because UpdateInfo reads the text back through
                // the getter.
                Information = value;

                // Invoke blocks the caller until the label has been updated on the splash thread.
                if (lblVersion.InvokeRequired)
                {
                    UpdateLabel Splash = new UpdateLabel(UpdateInfo);
                    this.Invoke(Splash);
                }
                else
                    UpdateInfo();
            }
        }

        /// <summary>
        /// Blocks the calling thread until the Splash screen is loaded
        /// </summary>
        public void WaitForLoad()
        {
            // Has no timeout; it returns only after splashScreenLoaded is set in SplashScreen_Load
            // or in ShowForm's catch block.
            splashScreenLoaded.WaitOne();
        }

        /// <summary>
        /// Status text on lblStatus
        /// </summary>
        public string SetStatus
        {
            get
            {
                return Status;
            }
            set
            {
                Status = value;

                if (lblStatus.InvokeRequired)
                {
                    UpdateLabel Splash = new UpdateLabel(UpdateStatus);
                    this.Invoke(Splash);
                }
                else
                    UpdateStatus();
            }
        }

        /// <summary>
        /// Title Text of the splash
        /// </summary>
        public string SetTitle
        {
            get
            {
                return Title;
            }
            set
            {
                Title = value;

                if (lblTitle.InvokeRequired)
                {
                    UpdateLabel Splash = new UpdateLabel(UpdateTitle);
                    this.Invoke(Splash);
                }
                else
                    UpdateTitle();
            }
        }

        /// <summary>
        /// Image to be placed as a background
        /// </summary>
        public Image SetBackgroundImage
        {
            get
            {
                return BGImage;
            }
            set
            {
                BGImage = value;
                // A null image leaves the current background, and a non-null image resizes the
                // client area to match it.
                if (value != null)
                {
                    this.BackgroundImage = BGImage;
                    this.ClientSize = this.BackgroundImage.Size;
                }
            }
        }

        /// <summary>
        /// For effect, apply a transparency key Color.
        /// </summary>
        public Color SetTransparentKey
        {
            get
            {
                return TransparentKey;
            }
            set
            {
                TransparentKey = value;
                // Color.Empty leaves the existing TransparencyKey unchanged.
                if (value != Color.Empty)
                    TransparencyKey = SetTransparentKey;
            }
        }

        /// <summary>
        /// To Fade In-Out the Splash.
        /// </summary>
        public bool SetFade
        {
            get
            {
                return FadeInOut;
            }
            set
            {
                FadeInOut = value;
                // Must be set before the form is shown so the fade-in starts from full
                // transparency.
                Opacity = (value == true) ? 0.0 : 1.0;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SplashScreen()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Set the status label to set location and size
        /// </summary>
        /// <param name="StatusLabelLocation"></param>
        /// <param name="StatusLabelWidth"></param>
        /// <param name="StatusLabelHeight"></param>
        public void SetStatusLabel(Point StatusLabelLocation, int StatusLabelWidth, int StatusLabelHeight)
        {
            // Point.Empty keeps the designer location, so the label cannot be placed at exactly
            // (0,0).
            if (StatusLabelLocation != Point.Empty)
                lblStatus.Location = StatusLabelLocation;
            // Both sizes 0 switches to AutoSize; otherwise only positive values apply, e.g. (200,
            // 0) sets width 200 and keeps the height.
            if (StatusLabelWidth == 0 && StatusLabelHeight == 0)
                lblStatus.AutoSize = true;
            else
            {
                if (StatusLabelWidth > 0)
                    lblStatus.Width = StatusLabelWidth;
                if (StatusLabelHeight > 0)
                    lblStatus.Height = StatusLabelHeight;
            }
        }
        /// <summary>
        /// Set the message label to set location and size
        /// </summary>
        /// <param name="InfoLabelLocation"></param>
        /// <param name="InfoLabelWidth"></param>
        /// <param name="InfoLabelHeight"></param>
        public void SetInfoLabel(Point InfoLabelLocation, int InfoLabelWidth, int InfoLabelHeight)
        {
            if (InfoLabelLocation != Point.Empty)
                lblVersion.Location = InfoLabelLocation;
            if (InfoLabelWidth == 0 && InfoLabelHeight == 0)
                lblVersion.AutoSize = true;
            else
            {
                if (InfoLabelWidth > 0)
                    lblVersion.Width = InfoLabelWidth;
                if (InfoLabelHeight > 0)
                    lblVersion.Height = InfoLabelHeight;
            }
        }

        /// <summary>
        /// Manual reset, so once set it stays signalled and later WaitForLoad calls return
        /// immediately.
        /// </summary>
        private readonly ManualResetEvent splashScreenLoaded = new ManualResetEvent(false);

        /// <summary>
        /// Show thisSplash
        /// </summary>
        public void ShowSplashScreen()
        {
            // Mono's WinForms hands X events of the main thread's controls to the splash thread's message loop,
            // where they fail; there the splash is shown by the calling thread, without a loop of its own.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Show();
                // Pumps pending messages so the form paints, since no message loop of its own runs
                // on this path.
                Application.DoEvents();
                return;
            }
            SplashScreenThread = new Thread(new ThreadStart(ShowForm));
            // A background thread does not keep the process alive if the splash is never closed.
            SplashScreenThread.IsBackground = true;
            SplashScreenThread.Name = "SplashScreenThread";
            SplashScreenThread.Start();
            // Waiting for Load means the handles exist before any Set* call, so their
            // InvokeRequired checks marshal correctly.
            this.WaitForLoad();
        }

        /// <summary>
        /// Displays the splash form
        /// </summary>
        private void ShowForm()
        {
            try
            {
                // Returns once the form is disposed by HideSplash or by the fade-out timer.
                Application.Run(this);
            }
            catch (Exception)
            {
                // Signals the waiting thread before rethrowing, so ShowSplashScreen does not block
                // forever on a failed start.
                this.splashScreenLoaded.Set();

                throw;
            }
        }

        /// <summary>
        /// Fades or Closes the splash, depending on the status of Fade
        /// </summary>
        public void CloseSplashScreen()
        {
            // Runs HideSplash on the splash thread, where the form and its timer live.
            if (this.InvokeRequired)
            {
                CloseSplash Splash = new CloseSplash(HideSplash);
                this.Invoke(Splash);
            }
            else
                HideSplash();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Update Status
        /// </summary>
        private void UpdateStatus()
        {
            lblStatus.Text = SetStatus;
        }
        /// <summary>
        /// Update Titel
        /// </summary>
        private void UpdateTitle()
        {
            lblTitle.Text = SetTitle;
        }
        /// <summary>
        /// Update Info
        /// </summary>
        private void UpdateInfo()
        {
            lblVersion.Text = SetInfo;
        }
        /// <summary>
        /// Timer acts as a Fade Effect in/Out of the splash
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplashTimer_Tick(object sender, EventArgs e)
        {
            // Fading in stops the timer at full opacity; fading out disposes the form once opacity
            // reaches 0, ending its message loop.
            if (FadeMode)
            {
                if (this.Opacity < 1.0)
                    this.Opacity += OpacityIncrement;
                else
                    SplashTimer.Stop();
            }
            else
            {
                if (this.Opacity > 0.0)
                    this.Opacity -= OpacityDecrement;
                else
                {
                    this.Dispose();
                }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Initializes the Splashscreen
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SplashTimer = new System.Windows.Forms.Timer(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblVersion
            //
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblVersion.Name = "lblVersion";
            //
            // lblStatus
            //
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            //
            // SplashTimer
            //
            this.SplashTimer.Tick += new System.EventHandler(this.SplashTimer_Tick);
            //
            // label2
            //
            this.label2.AutoEllipsis = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Name = "label2";
            //
            // label1
            //
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // lblTitle
            //
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblTitle.Name = "lblTitle";
            //
            // $this
            //
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Hides this instance.
        /// </summary>
        private void HideSplash()
        {
            // The timer interval was already set in SplashScreen_Load, because SetFade true also
            // started the fade-in there.
            if (SetFade)
            {
                FadeMode = false;
                SplashTimer.Start();
            }
            else
                this.Dispose();
        }

        /// <summary>
        /// Sets the font-type and starts fading in
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplashScreen_Load(object sender, EventArgs e)
        {
            // Applies Calibri only when it is installed; otherwise the designer fonts stay.
            foreach (FontFamily fontFamily in FontFamily.Families)
            {
                if (fontFamily.Name == "Calibri")
                {
                    this.lblTitle.Font = new Font(fontFamily, 16f);
                    this.label1.Font = new Font(fontFamily, 9.75f);
                    this.label2.Font = new Font(fontFamily, 11.25f);
                    this.lblVersion.Font = new Font(fontFamily, 11.25f);
                    this.lblStatus.Font = new Font(fontFamily, 9.75f);
                    break;
                }
            }
            if (SetFade)
            {
                FadeMode = true;
                SplashTimer.Interval = TimerInterval;
                SplashTimer.Start();
            }
            // Signalled last, so ShowSplashScreen resumes only after fonts and the fade-in are set
            // up.
            splashScreenLoaded.Set();
        }
        #endregion
    }
}
