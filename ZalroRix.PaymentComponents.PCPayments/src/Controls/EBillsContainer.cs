/*
 * A user control that hosts the e-bill list panel beneath a title, a menu strip and a toolbar. Its
 * toolbar buttons and matching menu entries are routed to the list panel's download, prepare and
 * delete handlers. The constructor passes the control to the panel through SetContainer. After
 * each RefreshList, ToggleItems enables or disables the prepare and delete commands depending on
 * whether the panel reports a selection. Static EventCenter transfer events disable both strips
 * while a transfer runs, and Dispose unsubscribes them.
 */
using ZalroRix.PaymentComponents.PCPayments.Controls;
using ZalroRix.Shared.Core;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// Zusammenfassung für EBillsContainer.
    /// </summary>
    public class EBillsContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public so a host can reach the list panel directly; the constructor also links the panel
        /// back to this control.
        /// </summary>
        public EBillsListPanel eBillsListPanel1;
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem rechnungslisteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rechnungenEmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rechnungenBereitstellenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonGetBills;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrepareBill;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;

        public ToolStrip Toolbar
        {
            get { return toolStrip1; }
        }

        /// <summary>
        /// Appends at the end of the menu strip, so the order of entries follows the order of
        /// calls.
        /// </summary>
        public void RestoreMenuItem(ToolStripItem item)
        {
            menuStrip1.Items.Add(item);
        }

        public int GetMenuStripItemCount()
        {
            return menuStrip1.Items.Count;
        }

        public ToolStripMenuItem GetMenuStripItem(int nIndex)
        {
            // With only the single entry added in InitializeComponent, index 0 returns it and
            // index 1 returns null.
            if (nIndex < menuStrip1.Items.Count)
                return (ToolStripMenuItem)menuStrip1.Items[nIndex];

            return null;
        }

        public ToolStrip GetToolStrip()
        {
            return toolStrip1;
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            // Only toolStrip1 is removed from the given panel; other controls in it stay.
            panel.Controls.Remove(toolStrip1);
        }

        public EBillsContainer()
        {
            InitializeComponent();
            toolStrip1.Stretch = true;

            // The events are static, so these subscriptions keep this control reachable until
            // Dispose removes them.
            ZalroRix.Shared.Core.EventCenter.TransferStarted += new ZalroRix.Shared.Core.EventCenter.TransferStartedHandler(eventCenter_TransferStarted);
            ZalroRix.Shared.Core.EventCenter.TransferStopped += new ZalroRix.Shared.Core.EventCenter.TransferStoppedHandler(eventCenter_TransferStopped);

            // Set here because InitializeComponent clears the caption and turns MainTitle off.
            panelTitle1.Caption = Strings.EBillsTitle;
            panelTitle1.MainTitle = true;

            eBillsListPanel1.SetContainer(this);
        }

        public void RefreshList(Guid guid)
        {
            eBillsListPanel1.RefreshList(guid);
            // Refreshing can change the selection, so the command states are recomputed right
            // after.
            ToggleItems();
        }

        public void ToggleItems()
        {
            // Buttons and menu entries share one enabled state; the download commands are never
            // touched here.
            if (eBillsListPanel1.IfSelected())
            {
                toolStripButtonPrepareBill.Enabled = true;
                toolStripButtonDelete.Enabled = true;
                rechnungenBereitstellenToolStripMenuItem1.Enabled = true;
                löschenToolStripMenuItem1.Enabled = true;
            }
            else
            {
                toolStripButtonPrepareBill.Enabled = false;
                toolStripButtonDelete.Enabled = false;
                rechnungenBereitstellenToolStripMenuItem1.Enabled = false;
                löschenToolStripMenuItem1.Enabled = false;
            }
            // The list panel updates its own controls after the container has set its commands.
            eBillsListPanel1.ToggleItems();
        }

        public void DownloadEBills()
        {
            if (eBillsListPanel1 != null)
            {
                // Triggers the download handler as if it were clicked, with null sender and event
                // arguments.
                eBillsListPanel1.btnDownload_Click(null, null);
            }
        }

        /// <summary>
        /// Both the toolbar button and rechnungenEmToolStripMenuItem are wired here, so both take
        /// the same path.
        /// </summary>
        private void toolStripButtonGetBills_Click(object sender, EventArgs e)
        {
            eBillsListPanel1.btnDownload_Click(sender, e);
        }

        private void toolStripButtonPrepareBills_Click(object sender, EventArgs e)
        {
            eBillsListPanel1.btnPrepare_Click(sender, e);
        }

        private void toolStripButtonDelete_Click(object sender, System.EventArgs e)
        {
            eBillsListPanel1.btnDelete_Click(sender, e);
        }

        private void eventCenter_TransferStarted()
        {
            toolStrip1.Enabled = false;
            menuStrip1.Enabled = false;
            // Processes pending messages so the disabled strips are repainted before the transfer
            // continues.
            Application.DoEvents();
        }

        private void eventCenter_TransferStopped()
        {
            // Only the strips are re-enabled; item states from the last ToggleItems remain as they
            // were.
            toolStrip1.Enabled = true;
            menuStrip1.Enabled = true;
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Removing a freshly created delegate works because delegate removal matches on
                // target and method, not on instance.
                ZalroRix.Shared.Core.EventCenter.TransferStarted -= new ZalroRix.Shared.Core.EventCenter.TransferStartedHandler(eventCenter_TransferStarted);
                ZalroRix.Shared.Core.EventCenter.TransferStopped -= new ZalroRix.Shared.Core.EventCenter.TransferStoppedHandler(eventCenter_TransferStopped);
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EBillsContainer));
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.rechnungslisteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rechnungenEmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rechnungenBereitstellenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonGetBills = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrepareBill = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.eBillsListPanel1 = new ZalroRix.PaymentComponents.PCPayments.Controls.EBillsListPanel();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.Caption = "";
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rechnungslisteToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Tag = "EBills";
            // 
            // rechnungslisteToolStripMenuItem
            // 
            resources.ApplyResources(this.rechnungslisteToolStripMenuItem, "rechnungslisteToolStripMenuItem");
            this.rechnungslisteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rechnungenEmToolStripMenuItem,
            this.rechnungenBereitstellenToolStripMenuItem1,
            this.löschenToolStripMenuItem1});
            this.rechnungslisteToolStripMenuItem.Name = "rechnungslisteToolStripMenuItem";
            this.rechnungslisteToolStripMenuItem.Tag = "EBills";
            // 
            // rechnungenEmToolStripMenuItem
            // 
            resources.ApplyResources(this.rechnungenEmToolStripMenuItem, "rechnungenEmToolStripMenuItem");
            this.rechnungenEmToolStripMenuItem.Name = "rechnungenEmToolStripMenuItem";
            this.rechnungenEmToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonGetBills_Click);
            // 
            // rechnungenBereitstellenToolStripMenuItem1
            // 
            resources.ApplyResources(this.rechnungenBereitstellenToolStripMenuItem1, "rechnungenBereitstellenToolStripMenuItem1");
            this.rechnungenBereitstellenToolStripMenuItem1.Image = global::ZalroRix.Shared.Core.Images.zahlungen_bereitstellen;
            this.rechnungenBereitstellenToolStripMenuItem1.Name = "rechnungenBereitstellenToolStripMenuItem1";
            this.rechnungenBereitstellenToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButtonPrepareBills_Click);
            // 
            // löschenToolStripMenuItem1
            // 
            resources.ApplyResources(this.löschenToolStripMenuItem1, "löschenToolStripMenuItem1");
            this.löschenToolStripMenuItem1.Name = "löschenToolStripMenuItem1";
            this.löschenToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonGetBills,
            this.toolStripButtonPrepareBill,
            this.toolStripButtonDelete});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Tag = "EBills";
            // 
            // toolStripButtonGetBills
            // 
            resources.ApplyResources(this.toolStripButtonGetBills, "toolStripButtonGetBills");
            this.toolStripButtonGetBills.Name = "toolStripButtonGetBills";
            this.toolStripButtonGetBills.Click += new System.EventHandler(this.toolStripButtonGetBills_Click);
            // 
            // toolStripButtonPrepareBill
            // 
            resources.ApplyResources(this.toolStripButtonPrepareBill, "toolStripButtonPrepareBill");
            this.toolStripButtonPrepareBill.Image = global::ZalroRix.Shared.Core.Images.zahlungen_bereitstellen;
            this.toolStripButtonPrepareBill.Name = "toolStripButtonPrepareBill";
            this.toolStripButtonPrepareBill.Click += new System.EventHandler(this.toolStripButtonPrepareBills_Click);
            // 
            // toolStripButtonDelete
            // 
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // eBillsListPanel1
            // 
            resources.ApplyResources(this.eBillsListPanel1, "eBillsListPanel1");
            this.eBillsListPanel1.Name = "eBillsListPanel1";
            this.eBillsListPanel1.Tag = "";
            // 
            // EBillsContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panelTitle1);
            this.Controls.Add(this.eBillsListPanel1);
            this.Name = "EBillsContainer";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
