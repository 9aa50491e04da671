/*
 * Hosts one account/mandator list panel and turns command strings into list actions. NEW and EDIT
 * each run a blocking contract call on a ValnerelFinancialBusinessFunctions object with the GUI
 * disabled, then open DlgContract with the values that call returned. When the dialog closes with
 * OK, DataChanged raises the user and mandator refresh events and reloads the panel with the saved
 * contract id, and EventCenter.FireContractChanged follows. When ConfigurationView is set,
 * EnableGui also switches the surrounding view and the navigation bar; when it is null, only the
 * list panel is toggled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;

using ZalroRix.PaymentComponents.PCConfig.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core.WaitCursor;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    /// <summary>
    /// Summary description for AccountMandatorContainer.
    /// </summary>
    public class AccountMandatorContainer : ContainerParent
    {
        /// <summary>
        /// Surrounding view; it may stay null, and EnableGui then touches only the list panel.
        /// </summary>
        private ConfigurationView configurationView;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// HandleCommand checks this panel's Enabled flag, so commands that arrive while
        /// EnableGui(false) is in effect are dropped.
        /// </summary>
        public AccountMandatorListPanel accountMandatorListPanel1;


        public int SelectedItemsCount
        {
            get
            {
                return accountMandatorListPanel1.SelectedItemCount;
            }
        }

        public ConfigurationView ConfigurationView
        {
            get { return configurationView; }
            set { configurationView = value; }
        }

        public AccountMandatorListPanel AccountMandatorListPanel
        {
            get
            {
                return accountMandatorListPanel1;
            }
        }

        public AccountMandatorContainer()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Handle the click event of the "New" button and invoke "new" form creation
        /// </summary>
        public void HandleCommand(string strCommand)
        {
            if (!accountMandatorListPanel1.Enabled)
                return;

            // Command names are matched exactly and by case, so "Edit" or "new" fall through to
            // the default branch.
            switch (strCommand)
            {
                case "NEW":
                    accountMandatorListPanel1_NewItem();
                    break;
                case "DELETE":
                    accountMandatorListPanel1.DeleteItems();
                    break;
                case "EDIT":
                    // EDIT works on the single selected row; with nothing selected it does
                    // nothing.
                    var objSelectedItem = accountMandatorListPanel1.SelectedItem();
                    if (objSelectedItem == null)
                    {
                        break;
                    }
                    accountMandatorListPanel1_EditItem(objSelectedItem);
                    break;
                default:
                    // Unknown commands show a placeholder message unless their name contains
                    // "Separator"; for example "toolStripSeparator1" is ignored silently.
                    if (strCommand.IndexOf("Separator") == -1)
                        MessageBox.Show("Not yet implemented");
                    break;
            }
        }

        /// <summary>
        /// Set the contract and branding lists to a defined state
        /// </summary>
        public void RefreshList()
        {
            accountMandatorListPanel1.RefreshList();
        }

        /// <summary>
        /// Data has been changed
        /// </summary>
        void DataChanged(int nContractId)
        {
            // Signal all registered users to refresh their user data
            RaiseRefreshUserList();
            // The refresh events go out first; then the panel reloads and gets the contract id
            // from the dialog as its list of ids for RefreshList.
            RaiseRefreshMandatorList();

            // Set the focus and refresh the typelist
            accountMandatorListPanel1.Focus();
            accountMandatorListPanel1.RefreshList(new List<Object> { nContractId });
        }

        /// <summary>
        /// Common function to edit a row
        /// </summary>
        /// <param name="rowObject"></param>
        private void accountMandatorListPanel1_EditItem(object rowObject)
        {
            // A null row ends here without a bank call; any other row must be a VWContract or the
            // cast throws.
            if (rowObject == null) return;
            VWContract contract = (VWContract)rowObject;
            string valnerelContractId = contract.ValnerelContractId;

            ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions financialBusinessFunctions = new ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions();

            string language; //bleibt immer auf AppLang
            string contractNumber;
            string clearingNumber;
            string accountId;
            string accountIBAN;

            // The GUI is disabled around the blocking bank call and re-enabled afterwards, also
            // when EditContract throws.
            bool gotBasicContractData;
            EnableGui(false);
            try
            {
                // EditContract receives this control's window handle and fills the out parameters;
                // its bool result is checked below together with the contract number.
                gotBasicContractData = financialBusinessFunctions.EditContract(this.Handle, valnerelContractId, contract.ValnerelClearingNo, out language, out contractNumber, out clearingNumber, out accountId, out accountIBAN);
            }
            finally
            {
                EnableGui(true);
            }

            // A true result with an empty contract number also ends here, so DlgContract is never
            // built without a contract number.
            if (!gotBasicContractData || string.IsNullOrEmpty(contractNumber))
            {
                return;
            }

            // The stored ContractId is passed through GetSafeInt; the new-contract path passes 0
            // in the same place.
            DlgContract f = new DlgContract(Utilities.GetSafeInt(contract.ContractId), contractNumber, clearingNumber, language, accountId, valnerelContractId);

            // Only OK leads to the refresh and the contract-changed event;
            // AccountMandatorListPanel handles that event by reloading itself once more.
            if (f.ShowDialog() == DialogResult.OK)
            {
                DataChanged(f.ContractId);
                EventCenter.FireContractChanged();
            }
        }

        /// <summary>
        /// Enables/disables whole GUI, added cause it throwed an exception to use this.Enabled property in this class
        /// </summary>
        /// <param name="enable"></param>
        private void EnableGui(bool enable)
        {
            // The list panel is toggled first and in every case, and HandleCommand's guard depends
            // on this.
            this.accountMandatorListPanel1.Enabled = enable;
            //if null, configurationview und user control, da hier nur für Verträge
            //command gestartet wird
            if (configurationView != null)
            {
                configurationView.toolStripContract.Enabled = enable;
                configurationView.menuStripContract.Enabled = enable;
                configurationView.statusStrip1.Enabled = enable;
                // Only direct children of the view are switched; nested controls follow their
                // parent's Enabled state in Windows Forms.
                foreach (Control control in configurationView.Controls)
                {
                    control.Enabled = enable;
                }
                configurationView.statusStrip1.Enabled = enable;
                // The navigate panel is optional, while the shared navigation bar from UserContext
                // is toggled whenever a view is set.
                if (configurationView.NavigatePanel != null)
                {
                    configurationView.NavigatePanel.Enabled = enable;
                }
                ((ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar)UserContext.Instance.NavigateBar).Enabled = enable;
            }
        }

        /// <summary>
        /// Add item form involk routine
        /// </summary>
        void accountMandatorListPanel1_NewItem()
        {
            string language;
            string contractNumber;
            string clearingNumber;
            string accountId;
            string accountIBAN;
            string valnerelContractId;

            ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions financialBusinessFunctions =
                new ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions();

            // The using block keeps the application-wide wait cursor off during AddContract while
            // this control shows its own; both are reset before DlgContract opens, also on the
            // early return.
            using (new DisableApplicationWaitCursor())
            {
                this.Cursor = Cursors.WaitCursor;
                EnableGui(false);

                bool ret;
                try
                {
                    ret = financialBusinessFunctions.AddContract(this.Handle, out contractNumber, out clearingNumber, out language, out accountId, out valnerelContractId, out accountIBAN);
                }
                finally
                {
                    // Runs even if AddContract throws, so the GUI and cursor are restored before
                    // the exception travels on.
                    EnableGui(true);
                    this.Cursor = Cursors.Default;
                }

                if (!ret || string.IsNullOrEmpty(contractNumber))
                {
                    return;
                }
            }
            // 0 takes the place of the stored id used on the edit path; after OK, the dialog's
            // ContractId is what DataChanged receives.
            DlgContract f = new DlgContract(0, contractNumber, clearingNumber, language, accountId, valnerelContractId);

            if (f.ShowDialog() == DialogResult.OK)
            {
                DataChanged(f.ContractId);
                EventCenter.FireContractChanged();
            }
        }


        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This InitializeComponent never assigns components, so the check keeps Dispose
                // from touching a null reference.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountMandatorContainer));
            this.accountMandatorListPanel1 = new ZalroRix.PaymentComponents.PCConfig.Controls.AccountMandatorListPanel();
            this.SuspendLayout();
            // 
            // accountMandatorListPanel1
            // 
            resources.ApplyResources(this.accountMandatorListPanel1, "accountMandatorListPanel1");
            this.accountMandatorListPanel1.Name = "accountMandatorListPanel1";
            this.accountMandatorListPanel1.Tag = "AccountMandatorListView";
            // 
            // AccountMandatorContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.accountMandatorListPanel1);
            this.Name = "AccountMandatorContainer";
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
