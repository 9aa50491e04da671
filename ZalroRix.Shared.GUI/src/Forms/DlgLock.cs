/*
 * Shows a modal dialog that reports a lock conflict and returns the user's answer. The static
 * ShowDialog picks an owner window, marshals the call onto the owner control's UI thread through
 * Invoke when needed, and otherwise calls ShowLockDialog directly. ShowLockDialog builds a DlgLock
 * and shows it modally, and the constructor copies the lock areas and owner details into labels.
 * Retry and Cancel buttons carry their DialogResult, so clicking either closes the dialog with
 * that value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Classes;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Modal dialog telling the user which lock area is blocked and by whom; Retry and Cancel close
    /// it with the matching DialogResult.
    /// </summary>
    public class DlgLock : DlgParent
    {
        private System.ComponentModel.IContainer components = null;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnRetry;
        private Label lblProcessName;
        private Label lblProcessNameLabel;
        private Label lblOwnerKey;
        private Label lblOwnerKeyLabel;
        private Label lblApplicationUserName;
        private Label lblApplicationUserNameLabel;
        private Label lblWindowsUserName;
        private Label lblWindowsUserNameLabel;
        private PictureBox pictureBox1;
        private Label lblConflictingArea;
        private Label lblArea;
        private Label lblConflictingAreaLabel;
        private Label lblAreaLabel;
        private Label lblPossibility;
        private Label lblTitle;

        /// <summary>
        /// Returns the DialogResult from the dialog, whatever thread the caller is on.
        /// </summary>
        public static DialogResult ShowDialog(IWin32Window owner, LockArea lockArea, LockArea conflictingLockArea, LockOwner conflictingLockOwner)
        {
            // Keeps the caller's owner when one is given, even if it is not a Control.
            var ownerWin = owner;
            // Falls back to a shared dialog owner when the given window is not a Control, so
            // cross-thread marshalling still has a target.
            var ownerControl = owner as Control ?? GuiUtilities.GetDialogOwner();
            // With no owner passed, the fallback control also becomes the dialog owner; if there
            // is no fallback either, ownerWin stays null.
            ownerWin = ownerWin ?? ownerControl;

            // A dialog must run on the thread that owns the owner control; Invoke blocks until the
            // user answers and returns that result to the calling thread.
            if (ownerControl != null && ownerControl.InvokeRequired)
            {
                // The arguments in the object array below must follow ShowLockDialog's parameter
                // order, because Invoke passes them positionally.
                var showLockDialogDelegate = new LockManager.ShowRetryDialogDelegate(ShowLockDialog);
                // Invoke returns object, so the DialogResult produced on the UI thread is unboxed
                // here.
                return (DialogResult) ownerControl.Invoke(showLockDialogDelegate, new object[]
                {
                    ownerWin,
                    lockArea,
                    conflictingLockArea,
                    conflictingLockOwner
                });
            }

            // A given owner on the current thread is used directly; no owner and no open form means
            // there is nothing to attach the dialog to, so it is shown unowned without logging.
            if (owner != null || Application.OpenForms.Count == 0)
            {
                return ShowLockDialog(ownerWin, lockArea, conflictingLockArea, conflictingLockOwner);
            }

            // Reached when forms are open but no owner was passed; the dialog is still shown,
            // unowned.
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.FileAndConsole, "LockDialog with no DialogOwner. Call should be moved to an area where a Dialog/Form is available.");
            // Passes null rather than ownerWin, so a fallback control found above is not used as
            // the owner on this path.
            return ShowLockDialog(null, lockArea, conflictingLockArea, conflictingLockOwner);

        }

        private static DialogResult ShowLockDialog(IWin32Window owner, LockArea lockArea, LockArea conflictingLockArea, LockOwner conflictingLockOwner)
        {
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so the using
            // block releases it after the result is read.
            using (var dlg = new DlgLock(lockArea, conflictingLockArea, conflictingLockOwner))
            {
                return dlg.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Builds all controls; the other constructor chains here so the labels exist before it
        /// writes to them.
        /// </summary>
        public DlgLock()
        {
            InitializeComponent();
        }

        public DlgLock(LockArea lockArea, LockArea conflictingLockArea, LockOwner conflictingLockOwner)
            : this()
        {
            // Convert.ToString gives an empty string for a null area instead of throwing, unlike
            // the calls below.
            lblArea.Text = Convert.ToString(lockArea);

            // A null conflicting area leaves the label with its resource text.
            if (conflictingLockArea != null)
            {
                lblConflictingArea.Text = conflictingLockArea.ToString();
            }

            // Without an owner the owner labels keep their designer text.
            if (conflictingLockOwner != null)
            {
                // Key is converted with ToString, while the three name properties are assigned as
                // they are.
                lblOwnerKey.Text = conflictingLockOwner.Key.ToString();
                lblProcessName.Text = conflictingLockOwner.ProcessName;
                lblWindowsUserName.Text = conflictingLockOwner.WindowsUserName;
                lblApplicationUserName.Text = conflictingLockOwner.ApplicationUserName;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs last so the base form releases its own controls and handle after the components
            // are gone.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLock));
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnRetry = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblProcessName = new System.Windows.Forms.Label();
            this.lblProcessNameLabel = new System.Windows.Forms.Label();
            this.lblOwnerKey = new System.Windows.Forms.Label();
            this.lblOwnerKeyLabel = new System.Windows.Forms.Label();
            this.lblApplicationUserName = new System.Windows.Forms.Label();
            this.lblApplicationUserNameLabel = new System.Windows.Forms.Label();
            this.lblWindowsUserName = new System.Windows.Forms.Label();
            this.lblWindowsUserNameLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblConflictingArea = new System.Windows.Forms.Label();
            this.lblArea = new System.Windows.Forms.Label();
            this.lblConflictingAreaLabel = new System.Windows.Forms.Label();
            this.lblAreaLabel = new System.Windows.Forms.Label();
            this.lblPossibility = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.lblProcessName);
            this.customPanel.Controls.Add(this.lblProcessNameLabel);
            this.customPanel.Controls.Add(this.lblOwnerKey);
            this.customPanel.Controls.Add(this.lblOwnerKeyLabel);
            this.customPanel.Controls.Add(this.lblApplicationUserName);
            this.customPanel.Controls.Add(this.lblApplicationUserNameLabel);
            this.customPanel.Controls.Add(this.lblWindowsUserName);
            this.customPanel.Controls.Add(this.lblWindowsUserNameLabel);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.lblConflictingArea);
            this.customPanel.Controls.Add(this.lblArea);
            this.customPanel.Controls.Add(this.lblConflictingAreaLabel);
            this.customPanel.Controls.Add(this.lblAreaLabel);
            this.customPanel.Controls.Add(this.lblPossibility);
            this.customPanel.Controls.Add(this.lblTitle);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnRetry
            // 
            resources.ApplyResources(this.btnRetry, "btnRetry");
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.Name = "btnRetry";
            this.helpProvider.SetShowHelp(this.btnRetry, ((bool)(resources.GetObject("btnRetry.ShowHelp"))));
            // 
            // lblProcessName
            // 
            resources.ApplyResources(this.lblProcessName, "lblProcessName");
            this.lblProcessName.Name = "lblProcessName";
            this.helpProvider.SetShowHelp(this.lblProcessName, ((bool)(resources.GetObject("lblProcessName.ShowHelp"))));
            // 
            // lblProcessNameLabel
            // 
            resources.ApplyResources(this.lblProcessNameLabel, "lblProcessNameLabel");
            this.lblProcessNameLabel.Name = "lblProcessNameLabel";
            this.helpProvider.SetShowHelp(this.lblProcessNameLabel, ((bool)(resources.GetObject("lblProcessNameLabel.ShowHelp"))));
            // 
            // lblOwnerKey
            // 
            resources.ApplyResources(this.lblOwnerKey, "lblOwnerKey");
            this.lblOwnerKey.Name = "lblOwnerKey";
            this.helpProvider.SetShowHelp(this.lblOwnerKey, ((bool)(resources.GetObject("lblOwnerKey.ShowHelp"))));
            // 
            // lblOwnerKeyLabel
            // 
            resources.ApplyResources(this.lblOwnerKeyLabel, "lblOwnerKeyLabel");
            this.lblOwnerKeyLabel.Name = "lblOwnerKeyLabel";
            this.helpProvider.SetShowHelp(this.lblOwnerKeyLabel, ((bool)(resources.GetObject("lblOwnerKeyLabel.ShowHelp"))));
            // 
            // lblApplicationUserName
            // 
            resources.ApplyResources(this.lblApplicationUserName, "lblApplicationUserName");
            this.lblApplicationUserName.Name = "lblApplicationUserName";
            this.helpProvider.SetShowHelp(this.lblApplicationUserName, ((bool)(resources.GetObject("lblApplicationUserName.ShowHelp"))));
            // 
            // lblApplicationUserNameLabel
            // 
            resources.ApplyResources(this.lblApplicationUserNameLabel, "lblApplicationUserNameLabel");
            this.lblApplicationUserNameLabel.Name = "lblApplicationUserNameLabel";
            this.helpProvider.SetShowHelp(this.lblApplicationUserNameLabel, ((bool)(resources.GetObject("lblApplicationUserNameLabel.ShowHelp"))));
            // 
            // lblWindowsUserName
            // 
            resources.ApplyResources(this.lblWindowsUserName, "lblWindowsUserName");
            this.lblWindowsUserName.Name = "lblWindowsUserName";
            this.helpProvider.SetShowHelp(this.lblWindowsUserName, ((bool)(resources.GetObject("lblWindowsUserName.ShowHelp"))));
            // 
            // lblWindowsUserNameLabel
            // 
            resources.ApplyResources(this.lblWindowsUserNameLabel, "lblWindowsUserNameLabel");
            this.lblWindowsUserNameLabel.Name = "lblWindowsUserNameLabel";
            this.helpProvider.SetShowHelp(this.lblWindowsUserNameLabel, ((bool)(resources.GetObject("lblWindowsUserNameLabel.ShowHelp"))));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.Lock32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // lblConflictingArea
            // 
            resources.ApplyResources(this.lblConflictingArea, "lblConflictingArea");
            this.lblConflictingArea.Name = "lblConflictingArea";
            this.helpProvider.SetShowHelp(this.lblConflictingArea, ((bool)(resources.GetObject("lblConflictingArea.ShowHelp"))));
            // 
            // lblArea
            // 
            resources.ApplyResources(this.lblArea, "lblArea");
            this.lblArea.Name = "lblArea";
            this.helpProvider.SetShowHelp(this.lblArea, ((bool)(resources.GetObject("lblArea.ShowHelp"))));
            // 
            // lblConflictingAreaLabel
            // 
            resources.ApplyResources(this.lblConflictingAreaLabel, "lblConflictingAreaLabel");
            this.lblConflictingAreaLabel.Name = "lblConflictingAreaLabel";
            this.helpProvider.SetShowHelp(this.lblConflictingAreaLabel, ((bool)(resources.GetObject("lblConflictingAreaLabel.ShowHelp"))));
            // 
            // lblAreaLabel
            // 
            resources.ApplyResources(this.lblAreaLabel, "lblAreaLabel");
            this.lblAreaLabel.Name = "lblAreaLabel";
            this.helpProvider.SetShowHelp(this.lblAreaLabel, ((bool)(resources.GetObject("lblAreaLabel.ShowHelp"))));
            // 
            // lblPossibility
            // 
            resources.ApplyResources(this.lblPossibility, "lblPossibility");
            this.lblPossibility.Name = "lblPossibility";
            this.helpProvider.SetShowHelp(this.lblPossibility, ((bool)(resources.GetObject("lblPossibility.ShowHelp"))));
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            this.helpProvider.SetShowHelp(this.lblTitle, ((bool)(resources.GetObject("lblTitle.ShowHelp"))));
            // 
            // DlgLock
            // 
            this.AcceptButton = this.btnRetry;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRetry);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgLock";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.btnRetry, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
