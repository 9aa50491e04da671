using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Wait window with a text, a progress bar, an optional description and animation. Given a
    /// doWork handler it runs it in a BackgroundWorker as soon as it is shown (e.Argument is this
    /// window, whose DoWorkHandlerArgument holds the argument), shows the reported progress,
    /// offers Cancel when a cancellationText is given, hands the completion to
    /// runWorkerCompleted (sender is this window) and closes.
    /// </summary>
    public class DlgWaitWindow : Form
    {
        private readonly BackgroundWorker worker;
        private readonly RunWorkerCompletedEventHandler runWorkerCompleted;
        private readonly string cancellationText;
        private bool cancelRequested;
        private bool workerRunning;
        private Label labelText;
        private Label labelDescription;
        private ProgressBar progressBar;
        private PictureBox pictureBox;
        private Button buttonCancel;

        /// <param name="text">The wait text.</param>
        /// <param name="bProgress">True: a percentage bar (SetProgress); false: a running bar.</param>
        /// <param name="bScroller">Whether the window gets its own taskbar entry (callers pass true when it has no owner).</param>
        /// <param name="doWork">Work run in the background, null for a window the caller updates itself.</param>
        /// <param name="runWorkerCompleted">Called with this window as sender when the work ended.</param>
        /// <param name="theCaller">Description shown below the wait text.</param>
        /// <param name="argument">Handed to the work as DoWorkHandlerArgument.</param>
        /// <param name="cancellationText">Shown when Cancel was pressed; without it there is no Cancel.</param>
        /// <param name="image">Animation beside the text.</param>
        public DlgWaitWindow(string text = "", bool bProgress = true, bool bScroller = false,
            DoWorkEventHandler doWork = null, RunWorkerCompletedEventHandler runWorkerCompleted = null,
            string theCaller = null, object argument = null, string cancellationText = null, Image image = null)
        {
            InitializeComponent();
            labelText.Text = text ?? string.Empty;
            progressBar.Style = bProgress ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
            ShowInTaskbar = bScroller;
            SetDescriptionText(theCaller);
            SetAnimation(image);
            DoWorkHandlerArgument = argument;
            this.cancellationText = cancellationText;
            this.runWorkerCompleted = runWorkerCompleted;

            if (doWork != null)
            {
                worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                worker.DoWork += doWork;
                worker.ProgressChanged += Worker_ProgressChanged;
                worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            }
            buttonCancel.Visible = cancellationText != null;
        }

        /// <summary>The argument given for the work.</summary>
        public object DoWorkHandlerArgument { get; private set; }

        /// <summary>True once the user asked to cancel.</summary>
        public bool CancellationPending
        {
            get { return cancelRequested || (worker != null && worker.CancellationPending); }
        }

        public void SetProgress(int percent)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetProgress(percent)));
                return;
            }
            if (progressBar.Style == ProgressBarStyle.Marquee)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
            }
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent));
            Refresh();
        }

        public void SetWaitText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetWaitText(text)));
                return;
            }
            labelText.Text = text ?? string.Empty;
            Refresh();
        }

        public void SetDescriptionText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetDescriptionText(text)));
                return;
            }
            labelDescription.Text = text ?? string.Empty;
            labelDescription.Visible = !string.IsNullOrEmpty(text);
            Refresh();
        }

        /// <summary>Aligns the wait text, sets the window width (unless autoSize) and shows or hides the description.</summary>
        public void SetTextAlignementAndSize(ContentAlignment alignment, int width, bool autoSize, bool showDescription)
        {
            labelText.TextAlign = alignment;
            labelDescription.TextAlign = alignment;
            AutoSize = autoSize;
            if (!autoSize && width > 0)
            {
                Width = width;
            }
            labelDescription.Visible = showDescription;
        }

        public void SetAnimation(Image image)
        {
            pictureBox.Image = image;
            pictureBox.Visible = image != null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (worker != null && !worker.IsBusy)
            {
                workerRunning = true;
                worker.RunWorkerAsync(this);
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            SetProgress(e.ProgressPercentage);
            string message = e.UserState as string;
            if (message != null)
            {
                SetDescriptionText(message);
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            workerRunning = false;
            DialogResult result = DialogResult.None;
            try
            {
                runWorkerCompleted?.Invoke(this, e);
            }
            finally
            {
                result = DialogResult;
                if (result == DialogResult.None)
                {
                    DialogResult = e.Cancelled || e.Error != null ? DialogResult.Cancel : DialogResult.OK;
                }
                // a modal window closes through its DialogResult, a modeless one is closed here
                if (!Modal && !IsDisposed)
                {
                    Close();
                }
            }
        }

        private void RequestCancel()
        {
            if (cancelRequested)
            {
                return;
            }
            cancelRequested = true;
            buttonCancel.Enabled = false;
            if (!string.IsNullOrEmpty(cancellationText))
            {
                SetDescriptionText(cancellationText);
            }
            worker?.CancelAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The window stays until the work has ended; closing it asks the work to stop.
            if (workerRunning)
            {
                e.Cancel = true;
                if (cancellationText != null)
                {
                    RequestCancel();
                }
            }
            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            labelText = new Label();
            labelDescription = new Label();
            progressBar = new ProgressBar();
            pictureBox = new PictureBox();
            buttonCancel = new Button();
            SuspendLayout();
            pictureBox.Location = new Point(12, 12);
            pictureBox.Size = new Size(48, 48);
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.Visible = false;
            labelText.Location = new Point(70, 12);
            labelText.Size = new Size(300, 36);
            labelText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelText.TextAlign = ContentAlignment.MiddleLeft;
            labelDescription.Location = new Point(70, 50);
            labelDescription.Size = new Size(300, 32);
            labelDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDescription.Visible = false;
            progressBar.Location = new Point(12, 88);
            progressBar.Size = new Size(358, 18);
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.MarqueeAnimationSpeed = 30;
            buttonCancel.Location = new Point(295, 114);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCancel.Text = Strings.Cancel;
            buttonCancel.Click += (s, e) => RequestCancel();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(382, 146);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(pictureBox);
            Controls.Add(labelText);
            Controls.Add(labelDescription);
            Controls.Add(progressBar);
            Controls.Add(buttonCancel);
            Name = "DlgWaitWindow";
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                worker?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
