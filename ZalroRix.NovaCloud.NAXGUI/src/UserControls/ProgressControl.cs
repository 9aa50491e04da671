/*
 * Runs a caller's task function on a thread-pool thread while the UI thread polls for it to
 * finish, pumping messages so a spinning loading circle and an optional progress bar keep
 * updating. The worker receives this control as its ITaskInfo and reports through ProgressValue
 * and InfoText. Those setters only store values and raise a Changed flag under a shared lock. The
 * loading circle's TimerAction copies pending values into the label and bar and then clears the
 * flag. Failures and faulted tasks become SynchronizationServiceErrorCodes instead of being
 * rethrown.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class ProgressControl : UserControl, ITaskInfo
    {
        #region Fields

        private string _infoText = string.Empty;
        private int _progressValue = 0;
        /// <summary>
        /// Guards the values and flags that are shared between the worker thread, which reports
        /// progress, and the UI thread, which displays it.
        /// </summary>
        private Object _lock = new Object();

        private IContainer components;
        private LoadingCircle loadingCircle;
        private ProgressBar progressBar;
        private Label labelText;

        #endregion

        #region Constructor

        public ProgressControl()
        {
            InitializeComponent();

            // The InfoText setter ignores a value equal to the current one, so Changed is cleared
            // explicitly just below to start with nothing pending.
            InfoText = string.Empty;
            labelText.Text = InfoText;
            Changed = false;

            // Must follow InitializeComponent, because it configures the loadingCircle created
            // there and replaces the null TimerAction set by the designer code.
            InitializeLoadingCircle();
        }

        #endregion

        #region Public Methods

        public SynchronizationServiceErrorCodes Start(Func<ITaskInfo, SynchronizationServiceErrorCodes> taskFunction, Boolean isProgressBarVisible)
        {
            if (taskFunction == null)
            {
                throw new ArgumentNullException("taskFunction");
            }

            // Set before the private Start, because that method resets the bar to 0 of 100 only
            // when the bar is visible.
            ProgressBarVisible = isProgressBarVisible;

            using (new DisableApplicationWaitCursor())
            {
                try
                {
                    Start();

                    // TaskScheduler.Default runs the function off the UI thread. It gets this
                    // control as its argument and reports through the ITaskInfo members.
                    using (Task<SynchronizationServiceErrorCodes> task = Task.Factory.StartNew(() => taskFunction(this), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default))
                    {
                        do
                        {
                            // Blocks the UI thread in 100 ms steps, while DoEvents lets timers and
                            // painting run so the circle spins and pending updates appear. The
                            // loop ends on any final task state.
                            Thread.Sleep(100);
                            Application.DoEvents();

                        } while (task.Status != TaskStatus.RanToCompletion
                              && task.Status != TaskStatus.Canceled
                              && task.Status != TaskStatus.Faulted);
                        Cancel();

                        // A faulted task stores its errors here. A missing Jet provider among them
                        // gets its own code; any other error is logged and mapped to a generic
                        // failure.
                        if (task.Exception != null)
                        {
                            if (task.Exception.ContainsJetProviderNotInstalledException())
                            {
                                return SynchronizationServiceErrorCodes.ACCESS_JET_PROVIDER_NOT_INSTALLED;
                            }

                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.FILE, "ProgressControl.Start(...) failed", task.Exception.Message);
                            return SynchronizationServiceErrorCodes.SYNCHRONIZATION_FAILED;
                        }

                        // A task that ended Canceled has neither an exception nor a result, so it
                        // falls through to SYNCHRONIZATION_FAILED.
                        return task.Status == TaskStatus.RanToCompletion ? task.Result : SynchronizationServiceErrorCodes.SYNCHRONIZATION_FAILED;
                    }
                }
                catch (JetProviderNotInstalledException)
                {
                    Cancel();
                    return SynchronizationServiceErrorCodes.ACCESS_JET_PROVIDER_NOT_INSTALLED;
                }
                catch (Exception exception)
                {
                    Cancel();

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.FILE, "ProgressControl.Start(...) failed", exception.Message);
                    return SynchronizationServiceErrorCodes.SYNCHRONIZATION_FAILED;
                }
            }
        }

        public void Cancel()
        {
            lock (_lock)
            {
                IsCancelled = true;
                loadingCircle.Active = false;
            }
        }

        #endregion

        #region Internal Properties

        internal Boolean ProgressBarVisible
        {
            get { return progressBar.Visible; }
            set
            {
                lock (_lock)
                {
                    progressBar.Visible = value;
                }
            }
        }

        #endregion

        #region Public Properties

        public Int32 ProgressValue
        {
            get { return _progressValue; }
            set
            {
                // Values outside 0..100 are dropped without marking a change, and so are repeats
                // of the current value. The range matches the Maximum set in Start; for example,
                // 150 leaves a previous 40 in place.
                if (_progressValue != value && value >= 0 && value <= 100)
                {
                    lock (_lock)
                    {
                        _progressValue = value;
                        Changed = true;
                    }
                }
            }
        }

        public String InfoText
        {
            get { return _infoText; }
            set
            {
                if (value != null && value != _infoText)
                {
                    lock (_lock)
                    {
                        _infoText = value;
                        Changed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reset by Start and set by Cancel. Once it is true, the timer action switches the loading
        /// circle off on its next run.
        /// </summary>
        public Boolean IsCancelled { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Dirty flag raised by the ProgressValue and InfoText setters and cleared by the timer
        /// action after it copies both values to the controls.
        /// </summary>
        private Boolean Changed { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Prepares a run under the lock. It clears pending changes, resets a visible bar to 0 of
        /// 100, blanks the text, clears IsCancelled and starts the animation.
        /// </summary>
        private void Start()
        {
            lock (_lock)
            {
                Changed = false;

                if (progressBar.Visible)
                {
                    progressBar.Maximum = 100;
                    progressBar.Value = 0;
                }

                InfoText = string.Empty;
                IsCancelled = false;
                loadingCircle.Active = true;
            }
        }

        private void InitializeLoadingCircle()
        {
            loadingCircle.SetCircleAppearance(60, 4, 18, 20);
            loadingCircle.RotationSpeed = 60;

            loadingCircle.TimerAction = () =>
            {
                if (Changed)
                {
                    // Copying inside the lock stops a worker setter from writing between the flag
                    // reset and the two reads.
                    lock (_lock)
                    {
                        Changed = false;
                        labelText.Text = InfoText;
                        progressBar.Value = ProgressValue;
                    }
                    this.Validate();
                }

                if (IsCancelled)
                {
                    loadingCircle.Active = false;
                }
            };
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the resource file through ApplyResources.
        /// TimerAction stays null here until InitializeLoadingCircle assigns it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressControl));
            progressBar = new ProgressBar();
            labelText = new Label();
            loadingCircle = new LoadingCircle();
            SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            // 
            // labelText
            // 
            resources.ApplyResources(labelText, "labelText");
            labelText.AutoEllipsis = true;
            labelText.Name = "labelText";
            // 
            // loadingCircle
            // 
            loadingCircle.Active = false;
            loadingCircle.BackColor = Color.Transparent;
            loadingCircle.Color = Color.ForestGreen;
            loadingCircle.ForeColor = SystemColors.HotTrack;
            loadingCircle.InnerCircleRadius = 5;
            resources.ApplyResources(loadingCircle, "loadingCircle");
            loadingCircle.Name = "loadingCircle";
            loadingCircle.NumberSpoke = 12;
            loadingCircle.OuterCircleRadius = 11;
            loadingCircle.RotationSpeed = 60;
            loadingCircle.SpokeThickness = 2;
            loadingCircle.StylePreset = LoadingCircle.StylePresets.MacOSX;
            loadingCircle.TimerAction = null;
            // 
            // ProgressControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(loadingCircle);
            Controls.Add(progressBar);
            Controls.Add(labelText);
            DoubleBuffered = true;
            Name = "ProgressControl";
            ResumeLayout(false);
        }

        #endregion

    }
}
