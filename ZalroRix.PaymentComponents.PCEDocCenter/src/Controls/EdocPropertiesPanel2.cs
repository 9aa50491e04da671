using System;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Controls
{
    /// <summary>
    /// The document's account, the period it covers and its due date, as far as the document has
    /// them (PostFinance and camt.054 documents do). A row without a value is removed.
    /// </summary>
    public class EDocPropertiesPanel2 : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grb4;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Label lblTextAccount;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.Label lblTextPeriod;
        private System.Windows.Forms.Label lblDueDate;
        private System.Windows.Forms.Label lblTextDueDate;

        public EDocPropertiesPanel2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false when the document is null or has none of the three values, so the caller
        /// leaves the panel out.
        /// </summary>
        public bool LoadPanel(EDocDocument eDocDocument, EDocPackage eDocPackage, Guid documentId)
        {
            if (eDocDocument == null)
                return false;

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Account account = eDocDocument.AccountId.HasValue ? Account.Load(eDocDocument.AccountId.Value) : null;
            lblTextAccount.Text = account == null ? string.Empty : string.Format("{0}  {1}", account.Number, account.Description).Trim();

            lblTextPeriod.Text = eDocDocument.StartDate.HasValue ? eDocDocument.StartDate.Value.ToShortDateString() : string.Empty;
            if (eDocDocument.EndDate.HasValue && eDocDocument.EndDate != eDocDocument.StartDate)
                lblTextPeriod.Text = string.Format("{0} - {1}", lblTextPeriod.Text, eDocDocument.EndDate.Value.ToShortDateString()).TrimStart(' ', '-');

            lblTextDueDate.Text = eDocDocument.DueDate.HasValue ? eDocDocument.DueDate.Value.ToShortDateString() : string.Empty;

            RemoveIfEmpty(lblAccount, lblTextAccount);
            RemoveIfEmpty(lblPeriod, lblTextPeriod);
            RemoveIfEmpty(lblDueDate, lblTextDueDate);

            return Controls.Contains(lblTextAccount) || Controls.Contains(lblTextPeriod) || Controls.Contains(lblTextDueDate);
        }

        private void RemoveIfEmpty(Label caption, Label value)
        {
            if (string.IsNullOrEmpty(value.Text))
            {
                Controls.Remove(caption);
                Controls.Remove(value);
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDocPropertiesPanel2));
            this.grb4 = new System.Windows.Forms.GroupBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblTextAccount = new System.Windows.Forms.Label();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.lblTextPeriod = new System.Windows.Forms.Label();
            this.lblDueDate = new System.Windows.Forms.Label();
            this.lblTextDueDate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            resources.ApplyResources(this.grb4, "grb4");
            this.grb4.Name = "grb4";
            this.grb4.TabStop = false;
            resources.ApplyResources(this.lblAccount, "lblAccount");
            this.lblAccount.Name = "lblAccount";
            resources.ApplyResources(this.lblTextAccount, "lblTextAccount");
            this.lblTextAccount.Name = "lblTextAccount";
            resources.ApplyResources(this.lblPeriod, "lblPeriod");
            this.lblPeriod.Name = "lblPeriod";
            resources.ApplyResources(this.lblTextPeriod, "lblTextPeriod");
            this.lblTextPeriod.Name = "lblTextPeriod";
            resources.ApplyResources(this.lblDueDate, "lblDueDate");
            this.lblDueDate.Name = "lblDueDate";
            resources.ApplyResources(this.lblTextDueDate, "lblTextDueDate");
            this.lblTextDueDate.Name = "lblTextDueDate";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grb4);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.lblTextAccount);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.lblTextPeriod);
            this.Controls.Add(this.lblDueDate);
            this.Controls.Add(this.lblTextDueDate);
            this.Name = "EDocPropertiesPanel2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
