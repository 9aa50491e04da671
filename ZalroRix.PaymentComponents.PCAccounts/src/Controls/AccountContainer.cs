/*
 * A user control that puts an account list panel and an account details panel on either side of a
 * splitter and connects them. A selection in the list refreshes the statements shown in the
 * details panel. A transfer starting or stopping in either panel disables or re-enables the list's
 * tool strip, and the container raises the same event to its own subscribers. Menu and tool strip
 * requests are passed on to the list panel. The splitter is set up when the main form opens, and
 * its colors follow the navigation bar on each paint.
 */
namespace ZalroRix.PaymentComponents.PCAccounts.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.GUI.Controls.NavigationPane;

    public class AccountContainer : UserControl
    {
        private IContainer components;
        private MTSplitter mtSplitter1;
        private PCAccounts.Controls.AccountListPanel accountListPanel1;
        private PCAccounts.Controls.AccountDetailsPanel accountDetailsPanel1;

        public event AccountViewTranferStartedHandler TransferStarted;
        public event AccountViewTranferStoppedHandler TransferStopped;

        public PCAccounts.Controls.AccountListPanel AccountListPanel
        {
            get { return accountListPanel1; }
        }
        public PCAccounts.Controls.AccountDetailsPanel AccountDetailsPanel
        {
            get { return accountDetailsPanel1; }
        }

        public AccountContainer()
        {
            InitializeComponent();
            // This must run after InitializeComponent, which sets DetailsPanel to null and would
            // otherwise undo the link.
            accountListPanel1.DetailsPanel = accountDetailsPanel1;
            accountDetailsPanel1.ListPanel = accountListPanel1;
            // This subscribes to a static event, which holds a reference to this control until
            // Dispose removes it.
            EventCenter.MainFormOpened += new EventCenter.MainFormOpenedHandler(EventCenter_MainFormOpened);
        }

        private void EventCenter_MainFormOpened(Size sz)
        {
            // The splitter is sized from the opened main form's height.
            mtSplitter1.InitSplitter(this, "PCAccounts", "AccountListSplitter", sz.Height, 70);
        }

        private void AccountContainer_Paint(object sender, PaintEventArgs e)
        {
            // If there is no navigation bar, the splitter keeps its designer colors. Otherwise the
            // cast requires the bar to be a NavigateBar.
            if (UserContext.Instance.NavigateBar != null)
            {
                mtSplitter1.SplitterLightColor = (Color)((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorLight;
                mtSplitter1.SplitterDarkColor = (Color)((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorDark;
            }
        }

        /// <summary>
        /// Each menu and tool strip member is handled entirely by the list panel.
        /// </summary>
        public int GetMenuStripItemCount()
        {
            return accountListPanel1.GetMenuStripItemCount();
        }
        public ToolStripMenuItem GetMenuStripItem(int nIndex)
        {
            return accountListPanel1.GetMenuStripItem(nIndex);
        }
        public void RestoreMenuItem(ToolStripItem item)
        {
            accountListPanel1.RestoreMenuItem(item);
        }
        public ToolStrip GetToolStrip()
        {
            return accountListPanel1.GetToolStrip();
        }
        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            accountListPanel1.RemoveAllToolStrips(panel);
        }

        /// <summary>
        /// Both panels' AccountTransferStarted events are wired here, so a transfer started from
        /// the details panel also disables the list's tool strip.
        /// </summary>
        private void accountListPanel1_AccountTransferStarted()
        {
            accountListPanel1.GetToolStrip().Enabled = false;
            if (TransferStarted != null)
            {
                TransferStarted();
            }
        }

        /// <summary>
        /// This is shared by both panels' stop events and re-enables the tool strip that the start
        /// handler disabled.
        /// </summary>
        private void accountListPanel1_AccountTransferStopped()
        {
            accountListPanel1.GetToolStrip().Enabled = true;
            if (TransferStopped != null)
            {
                TransferStopped();
            }
        }

        private void accountListPanel1_AccountListSelectionChanged(Guid[] acctID, string acct, string desc, string holder, string esrInfo)
        {
            accountDetailsPanel1.RefreshStatements(acctID, acct, desc, holder, esrInfo);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                EventCenter.MainFormOpened -= new EventCenter.MainFormOpenedHandler(EventCenter_MainFormOpened);
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountContainer));
            this.mtSplitter1 = new Shared.GUI.Controls.NavigationPane.MTSplitter();
            this.accountListPanel1 = new ZalroRix.PaymentComponents.PCAccounts.Controls.AccountListPanel();
            this.accountDetailsPanel1 = new ZalroRix.PaymentComponents.PCAccounts.Controls.AccountDetailsPanel();
            this.SuspendLayout();
            // mtSplitter1
            this.mtSplitter1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            resources.ApplyResources(this.mtSplitter1, "mtSplitter1");
            this.mtSplitter1.DrawBorder = false;
            this.mtSplitter1.Name = "mtSplitter1";
            this.mtSplitter1.SplitterBorderColor = System.Drawing.Color.Transparent;
            this.mtSplitter1.SplitterDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(193)))), ((int)(((byte)(196)))));
            this.mtSplitter1.SplitterLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mtSplitter1.SplitterPaintAngle = 90F;
            this.mtSplitter1.TabStop = false;
            // accountListPanel1
            this.accountListPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.accountListPanel1.DetailsPanel = null;
            resources.ApplyResources(this.accountListPanel1, "accountListPanel1");
            this.accountListPanel1.Name = "accountListPanel1";
            this.accountListPanel1.AccountTransferStarted += new AccountViewTranferStartedHandler(this.accountListPanel1_AccountTransferStarted);
            this.accountListPanel1.AccountListSelectionChanged += new AccountListSelectionChangedHandler(this.accountListPanel1_AccountListSelectionChanged);
            this.accountListPanel1.AccountTransferStopped += new AccountViewTranferStoppedHandler(this.accountListPanel1_AccountTransferStopped);
            // accountDetailsPanel1
            resources.ApplyResources(this.accountDetailsPanel1, "accountDetailsPanel1");
            this.accountDetailsPanel1.Name = "accountDetailsPanel1";
            this.accountDetailsPanel1.AccountTransferStarted += new AccountViewTranferStartedHandler(this.accountListPanel1_AccountTransferStarted);
            this.accountDetailsPanel1.AccountTransferStopped += new AccountViewTranferStoppedHandler(this.accountListPanel1_AccountTransferStopped);
            // AccountContainer
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.accountListPanel1);
            this.Controls.Add(this.mtSplitter1);
            this.Controls.Add(this.accountDetailsPanel1);
            this.Name = "AccountContainer";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AccountContainer_Paint);
            this.ResumeLayout(false);

        }
    }
}
