/*
 * A modal filter dialog with six check boxes, each standing for one kind of searchable object. The
 * constructor ticks the boxes whose table names appear in the set passed in. After the dialog
 * closes, callers read the ticked boxes either as table names (SelectedTableNames) or as localized
 * type labels from Strings (SelectedObjectTypes). The clear button unticks every box but does not
 * close the dialog.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCSearch.Forms
{
    public partial class DlgSearchFilter : DlgParent
    {
        /// <summary>
        /// Replaces the designer's texts with localized Strings. Replaces the designer's all-ticked
        /// default with membership in selectedTableNames, which must not be null. An empty set
        /// leaves every box unticked.
        /// </summary>
        public DlgSearchFilter(HashSet<string> selectedTableNames)
        {
            this.InitializeComponent();
            this.Text = Strings.SearchFilter;
            this.labelDescription.Text = Strings.SearchFilterDescription;
            this.clearButton.Text = Strings.ClearAllCriteria;
            this.checkBoxAccountMovements.Text = Strings.AccountMovements;
            this.checkBoxAccounts.Text = Strings.Accounts;
            this.checkBoxArchivedPayments.Text = Strings.ArchivedPayments;
            this.checkBoxBeneficiaries.Text = Strings.Beneficiaries;
            this.checkBoxESRPayments.Text = Strings.ISRIncomingPayments;
            this.checkBoxPendingPayments.Text = Strings.PendingPayments;

            if (selectedTableNames.Contains("Account"))
            {
                this.checkBoxAccounts.Checked = true;
            }
            else
            {
                this.checkBoxAccounts.Checked = false;
            }

            if (selectedTableNames.Contains("AccountMovement"))
            {
                this.checkBoxAccountMovements.Checked = true;
            }
            else
            {
                this.checkBoxAccountMovements.Checked = false;
            }

            if (selectedTableNames.Contains("VWArchiv"))
            {
                this.checkBoxArchivedPayments.Checked = true;
            }
            else
            {
                this.checkBoxArchivedPayments.Checked = false;
            }

            if (selectedTableNames.Contains("Beneficiary"))
            {
                this.checkBoxBeneficiaries.Checked = true;
            }
            else
            {
                this.checkBoxBeneficiaries.Checked = false;
            }

            // The ESR box is ticked from "EsrStatement" alone; "EsrFile", which SelectedTableNames
            // also returns, is not checked here.
            if (selectedTableNames.Contains("EsrStatement"))
            {
                this.checkBoxESRPayments.Checked = true;
            }
            else
            {
                this.checkBoxESRPayments.Checked = false;
            }

            if (selectedTableNames.Contains("VWPayment"))
            {
                this.checkBoxPendingPayments.Checked = true;
            }
            else
            {
                this.checkBoxPendingPayments.Checked = false;
            }
        }

        /// <summary>
        /// Builds a new set of localized labels from the ticked boxes on each read. With nothing
        /// ticked, it is empty.
        /// </summary>
        public HashSet<string> SelectedObjectTypes
        {
            get
            {
                HashSet<string> selectedObjectTypes = new HashSet<string>();
                if (this.checkBoxAccounts.Checked)
                {
                    selectedObjectTypes.Add(Strings.Account);
                }
                if (this.checkBoxAccountMovements.Checked)
                {
                    selectedObjectTypes.Add(Strings.AccountMovement);
                }
                if (this.checkBoxArchivedPayments.Checked)
                {
                    selectedObjectTypes.Add(Strings.ArchivedPayment);
                }
                if (this.checkBoxBeneficiaries.Checked)
                {
                    selectedObjectTypes.Add(Strings.Beneficiary);
                }
                if (this.checkBoxESRPayments.Checked)
                {
                    selectedObjectTypes.Add(Strings.EsrStatement);
                }
                if (this.checkBoxPendingPayments.Checked)
                {
                    selectedObjectTypes.Add(Strings.PendingPayment);
                }
                return selectedObjectTypes;
            }
        }

        /// <summary>
        /// Builds a new set of table names from the ticked boxes on each read. Passing this set
        /// back into the constructor restores the same ticks.
        /// </summary>
        public HashSet<string> SelectedTableNames
        {
            get
            {
                HashSet<string> selectedTableNames = new HashSet<string>();
                if (this.checkBoxAccounts.Checked)
                {
                    selectedTableNames.Add("Account");
                }
                if (this.checkBoxAccountMovements.Checked)
                {
                    selectedTableNames.Add("AccountMovement");
                }
                if (this.checkBoxArchivedPayments.Checked)
                {
                    selectedTableNames.Add("VWArchiv");
                }
                if (this.checkBoxBeneficiaries.Checked)
                {
                    selectedTableNames.Add("Beneficiary");
                }
                if (this.checkBoxESRPayments.Checked)
                {
                    // The ESR box stands for two tables, so ticking it adds both names; this set
                    // can therefore have one more entry than the number of ticked boxes.
                    selectedTableNames.Add("EsrStatement");
                    selectedTableNames.Add("EsrFile");
                }
                if (this.checkBoxPendingPayments.Checked)
                {
                    selectedTableNames.Add("VWPayment");
                }
                return selectedTableNames;
            }
        }

        /// <summary>
        /// Unticks all six boxes. The clear button has no DialogResult, so the dialog stays open
        /// for the user to tick other boxes.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            this.checkBoxAccounts.Checked = false;
            this.checkBoxAccountMovements.Checked = false;
            this.checkBoxArchivedPayments.Checked = false;
            this.checkBoxBeneficiaries.Checked = false;
            this.checkBoxESRPayments.Checked = false;
            this.checkBoxPendingPayments.Checked = false;
        }
    }
}
