/*
 * Shows a modal wait dialog that polls every 200 ms for one of two conditions and closes with OK
 * when it holds. The caller picks the condition before showing the dialog:
 * SetEvent_WaitUntilSentinelConnected waits until FindExe locates the named executable, and
 * SetEvent_WaitUntilSentinelReady waits until a global named mutex exists. Load starts the timer,
 * so without either call it ticks with no handler and only Cancel closes the dialog. After a
 * successful connected-wait, GetSentinelExe hands back the found path and directory.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel
{
    using ZalroRix.Shared.Core.Log;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public class SentinelWaitDlg : Form
    {
        private string exeFilename;
        private string workingDirectory;
        private string exePathFilename;
        private IntPtr parentWindow;
        /// <summary>
        /// The Global\ prefix makes OpenExisting look in the global namespace, so a mutex created
        /// in another session is found too.
        /// </summary>
        private const string SentinelMutexName = "Global\\SELLAZA.Sentinel OTR Mutex";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblWaitText;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// A null title keeps the title from the resources.
        /// </summary>
        internal SentinelWaitDlg(string windowTitle, IntPtr parentWindow)
        {
            this.InitializeComponent();
            this.parentWindow = parentWindow;
            if (null != windowTitle)
            {
                this.Text = windowTitle;
            }
            this.SetWindowPosition();
            this.Focus();
        }

        /// <summary>
        /// The file name is searched again on every tick, and each call attaches one more Tick
        /// handler.
        /// </summary>
        internal void SetEvent_WaitUntilSentinelConnected(string waitText, string exeFilename)
        {
            this.exeFilename = exeFilename;
            if (null != waitText)
            {
                lblWaitText.Text = waitText;
            }
            timer1.Tick += TimerEvent_CheckSentinelConnected;
            timer1.Interval = 200;      // Timer wird alle 0.2 Sekunden gestartet
        }

        internal void SetEvent_WaitUntilSentinelReady(string waitText)
        {
            if (null != waitText)
            {
                lblWaitText.Text = waitText;
            }
            timer1.Tick += TimerEvent_CheckSentinelReady;
            timer1.Interval = 200;      // Timer wird alle 0.2 Sekunden gestartet
        }

        /// <summary>
        /// Both values stay null until FindExe has returned a file during a connected-wait tick.
        /// </summary>
        internal void GetSentinelExe(out string exePathFilename, out string workingDirectory)
        {
            exePathFilename = this.exePathFilename;
            workingDirectory = this.workingDirectory;
        }

        /// <summary>
        /// Returns true only if the helper returns a file whose full name and directory are both
        /// non-empty. The ref values are overwritten whenever a file is returned, even if found
        /// ends up false.
        /// </summary>
        internal static bool FindExe(string exeFilename, ref string exePathFilename, ref string workingDirectory)
        {
            bool found = false;
            FileInfo fileInfo = FileUtilities.GetFirstFileInfo(exeFilename, new System.IO.DriveType[] { System.IO.DriveType.CDRom, System.IO.DriveType.Network, System.IO.DriveType.Removable }, 'C');
            if (fileInfo != null)
            {
                exePathFilename = fileInfo.FullName;
                workingDirectory = fileInfo.DirectoryName;
                if (!String.IsNullOrEmpty(exePathFilename) && !String.IsNullOrEmpty(workingDirectory))
                {
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// True when the named mutex can be opened. A missing mutex throws
        /// WaitHandleCannotBeOpenedException, which is only traced, while the other listed
        /// exceptions are logged as errors; every caught case returns false.
        /// </summary>
        internal static bool CheckSentinelReady()
        {
            bool ready = false;
            // Verify existence of "SELLAZA.Sentinel OTR Mutex"
            try
            {
                if (null != Mutex.OpenExisting(SentinelWaitDlg.SentinelMutexName))
                {
                    ready = true;
                }
            }
            catch (WaitHandleCannotBeOpenedException ex)
            {
                Trace.Write(ex.Message + "\n", "Warten, bis SELLAZA.Sentinel aktiv");
            }
            catch (IOException ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
            }
            catch (ArgumentNullException ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
            }
            catch (ArgumentException ex)
            {
                // ArgumentNullException is caught first because it derives from ArgumentException,
                // and C# rejects a derived catch after its base.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
            }
            return ready;
        }

        private void SentinelWaitDlg_Load(object sender, EventArgs e)
        {
            // Polling starts only once the form loads, so the first check comes about 200 ms after
            // the dialog appears.
            this.timer1.Start();
        }

        private void SetWindowPosition()
        {
        }

        private void TimerEvent_CheckSentinelConnected(Object myObject, EventArgs myEventArgs)
        {
            if (FindExe(this.exeFilename, ref this.exePathFilename, ref this.workingDirectory))
            {
                // Stopping the timer and detaching the handler before closing keeps a queued tick
                // from closing the form again.
                this.timer1.Stop();
                this.timer1.Tick -= TimerEvent_CheckSentinelConnected;
                base.DialogResult = DialogResult.OK;
                base.Close();
                return;
            }
        }

        private void TimerEvent_CheckSentinelReady(Object myObject, EventArgs myEventArgs)
        {
            if (SentinelWaitDlg.CheckSentinelReady())
            {
                this.timer1.Stop();
                this.timer1.Tick -= TimerEvent_CheckSentinelReady;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stopping the timer first means no later tick can turn the result into OK.
            this.timer1.Stop();
            base.DialogResult = DialogResult.Cancel;
            base.Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SentinelWaitDlg));
            this.lblWaitText = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblWaitText
            // 
            resources.ApplyResources(this.lblWaitText, "lblWaitText");
            this.lblWaitText.Name = "lblWaitText";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SentinelWaitDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblWaitText);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SentinelWaitDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SentinelWaitDlg_Load);
            this.ResumeLayout(false);
        }
    }
}
