/*
 * Modal prompt that asks whether to retry an operation and returns true unless the user cancels.
 * AskUserToRetryLastOperation chooses the thread. It uses Invoke to reach the owner form's UI
 * thread when needed. It shows the dialog directly when there is no owner and no forms are open,
 * and otherwise returns false without asking.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;


namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgRetryOperation : DlgParent
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Label lblDescription;
        private Label lbDate;
        private Label lblPossibility;
        private GlassButton btnCancel;
        private GlassButton btnRetry;
        private Label lblOperation;

        public DlgRetryOperation(string operation)
        {
            InitializeComponent();
            this.lblOperation.Text = operation;
        }

        public static bool AskUserToRetryLastOperation(string operation)
        {
            Form owner = GuiUtilities.GetDialogOwner();
            if (owner != null)
            {
                if (owner.InvokeRequired)
                {
                    // The delegate matches ShowRetryDialog's signature, so Invoke runs it on the
                    // owner's thread and returns the bool boxed.
                    DalDBManager.AskUserToRetryLastOperationMethod g = new DalDBManager.AskUserToRetryLastOperationMethod(ShowRetryDialog);
                    return (bool)owner.Invoke(g, new object[] { operation });

                }
                else
                {
                    return ShowRetryDialog(operation);
                }
            }

            if (Application.OpenForms.Count == 0)
            {
                return ShowRetryDialog(operation);
            }
            return false;
        }

        private static bool ShowRetryDialog(string operation)
        {
            DialogResult dr;
            using (DlgRetryOperation dlg = new DlgRetryOperation(operation))
            {
                dr = dlg.ShowDialog(GuiUtilities.GetDialogOwner());
            }
            // Only a Cancel result gives false; Escape through CancelButton and the close box also
            // produce Cancel.
            return dr != DialogResult.Cancel;
        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Retry is set as AcceptButton here, but DlgParent's Load may move it to
        /// PreviousAcceptButton when Enter handling is on, and Enter then moves focus instead.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRetryOperation));
            this.lblDescription = new System.Windows.Forms.Label();
            this.lbDate = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblPossibility = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnRetry = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblOperation = new System.Windows.Forms.Label();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.lblOperation);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.lblDescription);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lbDate
            // 
            resources.ApplyResources(this.lbDate, "lbDate");
            this.lbDate.Name = "lbDate";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Images.Lock32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblPossibility
            // 
            resources.ApplyResources(this.lblPossibility, "lblPossibility");
            this.lblPossibility.BackColor = System.Drawing.Color.Transparent;
            this.lblPossibility.Name = "lblPossibility";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnRetry
            // 
            resources.ApplyResources(this.btnRetry, "btnRetry");
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.Name = "btnRetry";
            // 
            // lblOperation
            // 
            resources.ApplyResources(this.lblOperation, "lblOperation");
            this.lblOperation.Name = "lblOperation";
            this.helpProvider.SetShowHelp(this.lblOperation, ((bool)(resources.GetObject("lblOperation.ShowHelp"))));
            // 
            // DlgRetryOperation
            // 
            this.AcceptButton = this.btnRetry;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblPossibility);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.lbDate);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgRetryOperation";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.lbDate, 0);
            this.Controls.SetChildIndex(this.btnRetry, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblPossibility, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
