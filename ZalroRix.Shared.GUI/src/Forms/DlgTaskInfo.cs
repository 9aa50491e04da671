/*
 * Runs a caller's function on a background task while a modal, top-most dialog shows a loading
 * circle, a message and an optional progress bar, then returns the outcome as a TaskRunningState.
 * Start launches the task and calls ShowDialog. Hiding the dialog ends that modal loop, which
 * happens when the task finishes, when Start exits, or about 20 seconds after cancellation. The
 * task reports through ProgressValue and InfoText, which only store values under _lock and set
 * Changed; the loading circle's TimerAction copies them to the screen. The Cancel button, Cancel()
 * and the task share one CancellationTokenSource.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgTaskInfo : Form, ITaskInfo
    {
        /// <summary>
        /// Seconds the dialog keeps waiting after cancellation before hiding itself, even while the
        /// task still runs.
        /// </summary>
        const int _MAX_WAIT_AFTER_CANCEL_IN_SECONDS = 20;

        public DlgTaskInfo(String title, String displayText) : this(title, displayText, true, true)
        {}

        public DlgTaskInfo(String title, String displayText, bool showCancel, bool showProgressBar)
        {
            InitializeComponent();

            if (!showCancel)
            {
                this.Controls.Remove(buttonCancel);
                this.Height -= (buttonCancel.Height + 3);
            }

            if (!showProgressBar)
            {
                this.Controls.Remove(progressBar);
                this.Height -= (progressBar.Height + 3);
            }

            this.Text = title ?? string.Empty;
            InfoText = displayText ?? string.Empty;

            this.labelText.Text = InfoText;
            // The InfoText setter above sets Changed for any non-empty text, so it is cleared here
            // because the label already shows that text.
            this.Changed = false;
            this.CTS = new System.Threading.CancellationTokenSource();
            this.buttonCancel.Text = Strings.TEXT_BUTTON_CANCEL;

            InitializeLoadingCircle();
        }

        public TaskRunningState Start(Func<ITaskInfo, TaskRunningState> taskFunction)
        {
            if (taskFunction == null)
                throw new ArgumentNullException("taskFunction");

            try
            {
                // Passing the token makes the task Canceled without running if cancellation comes
                // first; once it is running, taskFunction has to watch IsCancelled or
                // CancellationToken itself to stop.
                var task = System.Threading.Tasks.Task.Factory.StartNew<TaskRunningState>(() => taskFunction(this), this.CTS.Token);
                {
                    
                    // The continuation is posted to the caller's synchronization context, so Start
                    // must run on the UI thread or FromCurrentSynchronizationContext throws. If
                    // the task finishes before ShowDialog starts, the posted Hide still runs once
                    // the modal loop pumps messages.
                    task.ContinueWith((t) => this.Hide(), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                    {
                        this.ShowDialog();

                        switch (task.Status)
                        {
                            // Running means the post-cancel timeout hid the dialog before the task
                            // ended; this is reported as cancelled while the task goes on
                            // unobserved.
                            case System.Threading.Tasks.TaskStatus.Running:
                            case System.Threading.Tasks.TaskStatus.Canceled:
                                return new TaskRunningState(TaskRunningState.StateEnum.Cancelled);                            
                            case System.Threading.Tasks.TaskStatus.Faulted:
                                // task.Exception is the AggregateException that wraps what
                                // taskFunction threw.
                                var ex = task.Exception;
                                return new TaskRunningState(TaskRunningState.StateEnum.Failed, ex);
                            default:
                                // After a normal completion, this returns the state taskFunction
                                // produced.
                                return task.Result;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                return new TaskRunningState(TaskRunningState.StateEnum.Cancelled);
            }
            catch(Exception error)
            {
                return new TaskRunningState(TaskRunningState.StateEnum.Failed, error, error.Message);
            }
            finally
            {
                // Hide runs on every exit path, so the dialog is not left showing when Start
                // returns or catches an exception.
                this.Hide();
            }
        }

        /// <summary>
        /// Hiding the dialog ends ShowDialog with Cancel, as on .NET; Mono ends the modal loop on Hide but leaves the
        /// owner windows disabled unless the dialog result is set.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible && Modal)
                DialogResult = DialogResult.Cancel;
        }

        public void Cancel()
        {
            // Only requests cancellation; the dialog stays up until the task ends or the
            // post-cancel timeout hides it.
            this.CTS.Cancel();
        }

        private int _progressValue = 0;
        public Int32 ProgressValue
        {
            get
            {
                return _progressValue;
            }
            set
            {
                if (_progressValue != value)
                {
                    // Values outside 0 to 100 are dropped without error, so the progress bar never
                    // gets an out-of-range Value.
                    if(value >= 0 && value <= 100)
                    {
                        lock(_lock)
                        {
                            _progressValue = value;
                            this.Changed = true;
                        }                        
                    }
                }
            }
        }

        private string _infoText = string.Empty;
        public String InfoText
        {
            get
            {
                return _infoText;
            }
            set
            {
                // Null is ignored and the old text kept; text equal to the current one does not
                // set Changed.
                if (value != null && value != _infoText)
                {
                    lock (_lock)
                    {
                        _infoText = value;
                        this.Changed = true;
                    }   
                }
            }
        }

        public bool IsCancelled
        {
            get { return this.CTS.IsCancellationRequested; }
        }

        public System.Threading.CancellationToken CancellationToken
        {
            get { return this.CTS.Token; }
        }

        private System.Threading.CancellationTokenSource CTS { get; set; }
        private object _lock = new object();
        /// <summary>
        /// Set by the two setters under _lock and cleared by the timer action when it redraws.
        /// </summary>
        private bool Changed { get; set; }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.buttonCancel.Enabled = false;
            this.CTS.Cancel();
            // Blocks the UI thread for half a second after the token is cancelled.
            System.Threading.Tasks.Task.Delay(500).Wait();            
        }

        private void InitializeLoadingCircle()
        {
            this.loadingCircle.SetCircleAppearance(60, 4, 18, _MAX_WAIT_AFTER_CANCEL_IN_SECONDS);
            this.loadingCircle.RotationSpeed = 60;

            this.Load += (object sender, EventArgs e) =>
            {
                this.loadingCircle.Active = true;
            };

            this.FormClosing += (object sender, FormClosingEventArgs e) =>
            {
                this.loadingCircle.Active = false;
            };

            DateTime cancelledTimestamp = DateTime.MaxValue;
            // Each call refreshes the controls only when Changed is set, and reads text and
            // progress in one locked block so both come from the same update.
            this.loadingCircle.TimerAction = new System.Action(() =>
            {
                if (this.Changed)
                {
                    lock (_lock)
                    {
                        this.Changed = false;
                        this.labelText.Text = InfoText;
                        this.progressBar.Value = ProgressValue;
                    }
                    this.Validate();
                }

                if (this.IsCancelled)
                {
                    if (cancelledTimestamp == DateTime.MaxValue)
                    {
                        // The first call that sees cancellation sets the deadline; for example, if
                        // it is seen at 10:00:00, the dialog is hidden on the first call after
                        // 10:00:20.
                        cancelledTimestamp = DateTime.Now.AddSeconds(_MAX_WAIT_AFTER_CANCEL_IN_SECONDS);
                    }
                    else if (cancelledTimestamp < DateTime.Now)
                    {
                        try
                        {
                            // Exceptions from Hide are swallowed so the timer action keeps
                            // running.
                            this.Hide();
                        }
                        catch
                        {
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// Outcome of Start: Succeeded is another name for Completed, and ErrorMsg is never null.
    /// </summary>
    public class TaskRunningState
    {
        public enum StateEnum
        {
            Completed = 0,
            Failed,
            Cancelled,
            Succeeded = Completed
        }

        public TaskRunningState(StateEnum state, Exception error = null, String errorMsg = "")
        {
            this.State = state;
            this.Error = error;
            this.ErrorMsg = errorMsg ?? string.Empty;
        }
        /// <summary>
        /// Operation Result
        /// </summary>
        public StateEnum State { get; private set; }

        /// <summary>
        /// Operation Error
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Operation Error Message
        /// </summary>
        public string ErrorMsg { get; private set; }

    }
}
