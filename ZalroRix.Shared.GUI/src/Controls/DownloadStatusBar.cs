/*
 * A status strip that shows a caption, a remaining-time estimate, a percentage and a progress bar,
 * with a stop button whose clicks are raised again as StopClicked. Setting Progress clamps the
 * value, updates the percentage label and the bar, and works out the estimate from the rate
 * between the new value and a stored timing base (prevProgress with prevProgressValue). The
 * constructor builds a professional renderer from the given color table, installs it as the
 * ToolStripManager renderer and uses it for this strip too.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public class DownloadStatusBar : StatusStrip
    {
        /// <summary>
        /// Time of the current timing base. It stays null until Progress is first set, so that
        /// first set only records a base and shows no estimate.
        /// </summary>
        private DateTime? prevProgress;
        private int prevProgressValue;
        private IContainer components;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;
        private ToolStripStatusLabel progressLabel;
        private ToolStripStatusLabel separatorLabel;
        private ToolStripDropDownButton stopButton;

        public DownloadStatusBar(ProfessionalColorTable professionalColorTable, string stopTooltip)
        {
            InitializeComponent();
            // This sets the shared ToolStripManager renderer, so it also changes other strips that
            // draw in manager render mode, not only this one.
            ToolStripManager.Renderer = new ToolStripProfessionalRenderer(professionalColorTable);
            Renderer = ToolStripManager.Renderer;
            stopButton.Image = Images.stop;
            stopButton.Click += OnStopLabelClick;
            stopButton.ShowDropDownArrow = false;
            stopButton.ToolTipText = stopTooltip;
        }

        #region Events
        public event EventHandler StopClicked;

        protected void InvokeStopClicked(EventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation.
            EventHandler handler = StopClicked;
            if (handler != null)
            {
                handler.Invoke(this, e);
            }
        }
        #endregion

        #region Event Handling
        private void OnStopLabelClick(object sender, EventArgs args)
        {
            InvokeStopClicked(args);
        }
        #endregion

        public int Progress
        {
            get { return progressBar.ProgressBar.Value; }
            set
            {
                // The value is clamped to 0..100: 150 becomes 100 and -5 becomes 0.
                int newProgressValue = Math.Max(Math.Min(value, 100), 0);
                progressLabel.Text = string.Format("{0}%", newProgressValue);
                // The first value, reaching 100 or a fall (a new download) only resets the timing
                // base and clears the estimate text.
                if (prevProgress == null || (newProgressValue == 100) || newProgressValue < prevProgressValue)
                {
                    prevProgress = DateTime.Now;
                    prevProgressValue = newProgressValue;
                    separatorLabel.Text = string.Empty;
                }
                else
                {
                    // The delta is taken from the value recorded with the timing base, so both
                    // cover the same interval.
                    int progressDelta = newProgressValue - prevProgressValue;
                    DateTime current = DateTime.Now;
                    long elapsedTicks = (current - prevProgress.Value).Ticks;
                    // The estimate and the base change only on a rise seen at least one second
                    // after the base (1e7 ticks of 100 ns). Smaller or zero rises keep the old
                    // base, so short steps add up until a full second has passed.
                    if ((progressDelta > 0) && (elapsedTicks > 1e+7))
                    {
                        // Remaining time is the remaining percent times the elapsed time over the
                        // gained percent. For example, a base at 20% with 30% reached 20 s later
                        // gives 70 * 20 s / 10 = 140 s.
                        long estimatedTicks = (100 - newProgressValue) * elapsedTicks / progressDelta;
                        if (estimatedTicks > 0)
                        {
                            int estimatedTimeSec = (int) new TimeSpan(estimatedTicks).TotalSeconds;
                            // Estimates over 60 s are shown in whole minutes, truncated. 140 s
                            // gives 2 with the plural string, and 61 to 119 s gives 1 with the
                            // singular string.
                            if (estimatedTimeSec > 60)
                            {
                                int estimatedTimeMinutes = (int) new TimeSpan(estimatedTicks).TotalMinutes;
                                separatorLabel.Text = string.Format(estimatedTimeMinutes > 1 ? Strings.OnlineUpdateDownloadRemainingMinutes : Strings.OnlineUpdateDownloadRemainingMinute, estimatedTimeMinutes);

                            }
                            else
                            {
                                // Truncating an estimate under one second gives 0, which is shown
                                // as 1 second.
                                if (estimatedTimeSec == 0)
                                {
                                    estimatedTimeSec = 1;
                                }
                                separatorLabel.Text = string.Format(estimatedTimeSec > 1 ? Strings.OnlineUpdateDownloadRemainingSeconds : Strings.OnlineUpdateDownloadRemainingSecond, estimatedTimeSec);
                            }
                        }
                        else
                        {
                            separatorLabel.Text = string.Empty;
                        }
                        // The base moves only after a rise that was used for an estimate, so the
                        // next delta is measured from this point.
                        prevProgress = current;
                        prevProgressValue = newProgressValue;
                    }
                }
                progressBar.ProgressBar.Value = newProgressValue;
            }
        }

        public string ProgressText
        {
            get { return statusLabel.Text; }
            // A trailing space is appended to the caption, and the getter returns the text with
            // that space included.
            set { statusLabel.Text = string.Format("{0} ", value); }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusLabel = new ToolStripStatusLabel();
            this.progressBar = new ToolStripProgressBar();
            this.progressLabel = new ToolStripStatusLabel();
            this.separatorLabel = new ToolStripStatusLabel();
            this.stopButton = new ToolStripDropDownButton();
            this.SuspendLayout();
            //
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(59, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "Download in Arbeit ";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // progressLabel
            // 
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(12, 17);
            this.progressLabel.Text = "-";
            // 
            // separatorLabel
            // 
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new System.Drawing.Size(12, 17);
            this.separatorLabel.Text = "-";
            // 
            // stopButton
            // 
            this.stopButton.AutoToolTip = false;
            this.stopButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopButton.Margin = new System.Windows.Forms.Padding(10, 2, 0, 0);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(51, 19);
            this.stopButton.Text = "Stopp";
            //
            // DownloadStatusBar
            //
            this.Items.AddRange(new ToolStripItem[] { this.statusLabel, this.separatorLabel, this.progressLabel, this.progressBar, this.stopButton});
			this.ShowItemToolTips = true;
			this.SizingGrip = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
