/*
 * Lets the user review and delete registered clients against the license limit. Free licenses are
 * the maximum minus the listed items, never below zero. OK stays enabled only while at least one
 * license is free, and deleting items recalculates this. Delete is enabled only while items are
 * selected. Opened with no active form, the dialog gets its own taskbar entry and icon and centers
 * on screen.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgClientListEditor : DlgParent
    {
        private IContainer components;
        private Controls.GlassButton btnClose;
        private Label lbIntro;
        private BackgroundWorker bgWorker1;
        private Label lblFreeLicense;
        private ClientListPanel clientListPanel1;
        private LinkLabel linkLabel2;
        private Label lbShop;
        private Label lblHintOnlineShop;
        private Controls.GlassButton btnDelete;
        private Label lblCurrFreeLicences;
        private Controls.GlassButton btnOk;

        public DlgClientListEditor()
        {
            InitializeComponent();
            // No active form means there is no owner window to sit over, so the dialog needs its
            // own taskbar entry and must center itself.
            if (Form.ActiveForm == null)
            {   
                ShowInTaskbar = true;
                ShowIcon = true;
                StartPosition = FormStartPosition.CenterScreen;
            }
            Icon = UserContext.Instance.ProgramIcon;
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            Process.Start(Strings.SHOP_URL);
        }

        private void DlgClientListEditor_Load(object sender, EventArgs e)
        {
            Text = string.Format(Strings.DefaultLockNoFreeLicencesTitle, UserContext.Instance.ProductTitle);
            // The list must be filled before the count is read for the license label.
            clientListPanel1.RefreshList();
            UpdateFreeLicensesLabel();
        }

        private void UpdateFreeLicensesLabel()
        {
            int maxLicenses = UserContext.Instance.LockManager.MaxLicenses;
            // For example, a maximum of 5 with 3 items gives 2 free and enables OK. A maximum of 5
            // with 7 items clamps to 0 and disables OK.
            int freeLicenses = Math.Max(0, maxLicenses - clientListPanel1.ItemCount);
            lblCurrFreeLicences.Text = string.Format(Strings.DlgClientListEditorFreeLicense, freeLicenses, maxLicenses);
            btnOk.Enabled = freeLicenses > 0;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            clientListPanel1.DeleteItems();
            // Recalculated after deleting, so removing items can free licenses and re-enable OK.
            UpdateFreeLicensesLabel();
        }

        private void clientListPanel1_SelectionChanged(int count)
        {
            // The state is read from the panel's current selection count, so the button follows
            // every selection change.
            btnDelete.Enabled = clientListPanel1.SelectedItemCount > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgClientListEditor));
            this.btnClose = new Controls.GlassButton();
            this.lbIntro = new Label();
            this.bgWorker1 = new BackgroundWorker();
            this.clientListPanel1 = new ClientListPanel();
            this.lblFreeLicense = new Label();
            this.linkLabel2 = new LinkLabel();
            this.lbShop = new Label();
            this.lblHintOnlineShop = new Label();
            this.btnDelete = new Controls.GlassButton();
            this.lblCurrFreeLicences = new Label();
            this.btnOk = new Controls.GlassButton();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.lblCurrFreeLicences);
            this.customPanel.Controls.Add(this.btnDelete);
            this.customPanel.Controls.Add(this.lblHintOnlineShop);
            this.customPanel.Controls.Add(this.linkLabel2);
            this.customPanel.Controls.Add(this.lbShop);
            this.customPanel.Controls.Add(this.lbIntro);
            this.customPanel.Controls.Add(this.lblFreeLicense);
            this.customPanel.Controls.Add(this.clientListPanel1);
            resources.ApplyResources(this.helpProvider, "helpProvider");
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            resources.ApplyResources(this.lbIntro, "lbIntro");
            this.lbIntro.Name = "lbIntro";
            this.bgWorker1.WorkerReportsProgress = true;
            resources.ApplyResources(this.clientListPanel1, "clientListPanel1");
            this.clientListPanel1.Name = "clientListPanel1";
            this.clientListPanel1.SelectionChanged += new ListSelChangeHandler(this.clientListPanel1_SelectionChanged);
            resources.ApplyResources(this.lblFreeLicense, "lblFreeLicense");
            this.lblFreeLicense.Name = "lblFreeLicense";
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.Name = "linkLabel2";
            this.helpProvider.SetShowHelp(this.linkLabel2, (bool)resources.GetObject("linkLabel2.ShowHelp"));
            this.linkLabel2.TabStop = true;
            this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            resources.ApplyResources(this.lbShop, "lbShop");
            this.lbShop.Name = "lbShop";
            this.helpProvider.SetShowHelp(this.lbShop, (bool)resources.GetObject("lbShop.ShowHelp"));
            resources.ApplyResources(this.lblHintOnlineShop, "lblHintOnlineShop");
            this.lblHintOnlineShop.Name = "lblHintOnlineShop";
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Image = Images.page_del;
            this.btnDelete.Name = "btnDelete";
            this.helpProvider.SetShowHelp(this.btnDelete, (bool)resources.GetObject("btnDelete.ShowHelp"));
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            resources.ApplyResources(this.lblCurrFreeLicences, "lblCurrFreeLicences");
            this.lblCurrFreeLicences.Name = "lblCurrFreeLicences";
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.helpProvider.SetShowHelp(this.btnOk, (bool)resources.GetObject("btnOk.ShowHelp"));
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClose);
            base.FormBorderStyle = FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "DlgClientListEditor";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.Load += new EventHandler(this.DlgClientListEditor_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
