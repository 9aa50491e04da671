/*
 * Edits one contract record in a dialog, either new (contract id 0) or existing. The contract
 * number, name, clearing number and bank come from the constructor and cannot be edited; the user
 * edits the description, the assigned users and mandators, and the ISO 20022 choice.
 * DlgContract_Load first rejects a new contract whose VALNEREL number is already in use. It then
 * sets up the ISO combo and fills the lists through LoadProperties or PrepareAddEntity. OK writes
 * the ISO filter, then runs SaveContract, which validates and writes the contract row and both
 * assignment lists in one transaction. More saves a new contract first, then opens the
 * bank-specific VALNEREL configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;

using EntitySpaces.Interfaces;
using ZalroRix.Shared.GUI.Controls.Panels;

namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
	public partial class DlgContract : DlgParent
	{
		/// <summary>
		/// Id of the local contract row. 0 means the dialog adds a new contract, and SaveContract
		/// and btnMore_Click treat any value &lt;= 0 as not yet saved. SaveContract overwrites it
		/// with the id returned by InsertContract.
		/// </summary>
		private int contractId;
        /// <summary>
        /// VALNEREL contract data. Only the second constructor sets it; the first leaves all five
        /// fields null. Load, SaveContract and the ISO filter methods all read these fields, not
        /// the disabled text boxes.
        /// </summary>
        private string valnerelContractNumber;
        private string valnerelClearingNo;
        private string valnerelContractName;
        private string valnerelBankName;
        private string valnerelContractId;

        /// <summary>
        /// After a successful insert this returns the new id, because SaveContract writes it back
        /// into contractId.
        /// </summary>
        public int ContractId
        {
            get { return this.contractId; }
            set { this.contractId = value; }
        }

        /// <summary>
        /// Leaves every VALNEREL field null, so the lookups in DlgContract_Load and the ISO checks
        /// receive null for their arguments.
        /// </summary>
        public DlgContract(int paramContractId)
        {
            InitializeComponent();

            this.contractId = paramContractId;
        }

        public DlgContract(
            int paramContractId, 
            string valnerelContractNumber, 
            string valnerelClearingNo, 
            string valnerelContractName, 
            string valnerelBankName, 
            string valnerelContractId)
        {
            InitializeComponent();

            // Only clearing number "3" makes More and its help label visible here. For other banks
            // both keep the visibility given by the form resources.
            if (valnerelClearingNo == "3")
            {
                this.btnMore.Visible = true;
                lbHelptext.Visible = true;
            }


            this.contractId = paramContractId;
            this.valnerelContractNumber = valnerelContractNumber;
            this.valnerelClearingNo = valnerelClearingNo;
            this.valnerelContractName = valnerelContractName;
            this.valnerelBankName = valnerelBankName;
            this.valnerelContractId = valnerelContractId;
        }

        private void DlgContract_Load(object sender, EventArgs e)
        {
            bool isNewContract = false;
            bool isFirstContract = false;

            // get id from primary_bank/contractnumber
            List<string> currentValnerelContractIds = Contract.GetListValnerelContractId(this.valnerelContractNumber, null, this.valnerelClearingNo, this.valnerelContractName);

            if (currentValnerelContractIds != null && currentValnerelContractIds.Count > 0)
            {
                foreach (string currentValnerelContractId in currentValnerelContractIds)
                {
                    // A contract id of 0 means a new contract is being added. If any VALNEREL contract
                    // id found for this number, clearing number and name is one that should be
                    // shown, the number already belongs to a contract, so the dialog reports it
                    // and cancels.
                    if (this.contractId == 0 && ValnerelFinancialBusinessFunctions.IsValnerelContractToShow(currentValnerelContractId))
                    {
                        isNewContract = true;
                        break;
                    }
                }
            }
            else
            {
                // No VALNEREL contract exists for this number yet. The flag makes the ISO 20022 combo
                // default to the SEPA entry.
                isFirstContract = true;
            }

            // Set only when adding (contract id 0) and a matching VALNEREL id passes
            // IsValnerelContractToShow. The message and the Cancel result tell the caller that the
            // contract number is already assigned.
            if (isNewContract)
            {

                string bankName = BankClearing.Instance.GetBankName(valnerelClearingNo, false);
                MessageBox.Show(
                    Strings.String56 + "\n\n" + 
                    Strings.MayAssignedAnotherMandator, 
                    Strings.String11, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }

            // ISO 20022 selection is offered only when the VALNEREL contract supports pain.001.
            bool isPain001Supported = ValnerelFinancialBusinessFunctions.IsPain001Supported(valnerelContractId);

            // When the contract lacks pain.001, both ISO controls are hidden and
            // loadIsoFilterProperties is not run. saveIsoFilterProperties then clears the filter
            // on OK.
            if(isPain001Supported)
            {
                this.lbIso20022.Visible = true;
                this.cbIso20022.Visible = true;
                loadIsoFilterProperties(isFirstContract);
            }
            else
            {
                this.lbIso20022.Visible = false;
                this.cbIso20022.Visible = false;
            }

            // The bank combo gets one entry, the passed bank name, and is locked. Setting
            // SelectedIndex raises cbBank_SelectedIndexChanged, so More is evaluated once here.
            // Setting tbContract.Text later in LoadProperties or PrepareAddEntity raises
            // TextChanged and evaluates it again with the number filled in.
            if (!Utilities.DesignMode())
            {
				cbBank.Items.Add(this.valnerelBankName);
				cbBank.SelectedIndex = 0;
				cbBank.Enabled = false;
				tbContract.Enabled = false;
				tbContractName.Enabled = false;
			}
			
            this.Icon = Icon.FromHandle(Images.ebanking_vertraege.GetHicon());

            // Layout stays suspended while the colours change and the lists fill, then resumes
            // once before focus moves to the contract number.
            this.SuspendLayout();

			foreach (TabPage tabPage in tabControl1.TabPages)
            {
                tabPage.BackColor = ColorSettings.GlobalBackColor;
            }
			
			cpanMandator.BackColor = ColorSettings.GlobalPanelBackColor;
			cpanUser.BackColor = ColorSettings.GlobalPanelBackColor;
			cpanCommon.BackColor = ColorSettings.GlobalPanelBackColor;

            // The id passed to the constructor picks the mode: 0 fills the lists for a new
            // contract, any other value loads the stored row and its assignments.
            if (this.contractId == 0)
            {
                this.PrepareAddEntity();
            }
            else
            {
                this.LoadProperties(this.contractId);
            }
            
            this.ResumeLayout();

            tbContract.Select();
        }

        /// <summary>
        /// The parameter receives isFirstContract from DlgContract_Load. The combo is rebuilt from
        /// scratch, so the designer's resource items never stay. The SEPA entry is always offered;
        /// the non-ISO entry is added only for banks that accept more than ISO 20022.
        /// </summary>
        public void loadIsoFilterProperties(bool isNewContract)
        {
            this.cbIso20022.Items.Clear();

            string liSepaCt = Strings.String74;
            string swift = Strings.String75;

            if (this.cbIso20022.Items.Contains(liSepaCt) == false)
            {
                this.cbIso20022.Items.Add(liSepaCt);
            }

            bool isIso20022 = BankFeature.SendOnlyIso20022(valnerelClearingNo);

            // The non-ISO entry is offered whenever the bank accepts more than ISO 20022.
            if (!isIso20022 && this.cbIso20022.Items.Contains(swift) == false)
            {
                this.cbIso20022.Items.Add(swift);
            }

            // SEPA becomes the default when the bank accepts only ISO 20022, when this is the
            // first contract for the number, or when pain was selected earlier for this VALNEREL
            // contract id.
            var setIso20022AsDefault = isIso20022 || isNewContract || IsoFilter.IsPainSelected(valnerelContractId, BankFeature.SetIso20022AsDefault(valnerelClearingNo));

            // Items are matched by their string value, so the combo's Sorted setting does not
            // change which entry is picked. Example: for a bank that sends only ISO 20022, the
            // list holds only the SEPA entry and it is selected.
            if (setIso20022AsDefault)
            {
                this.cbIso20022.SelectedItem = liSepaCt;
            }
            else
            {
                this.cbIso20022.SelectedItem = swift;
            }

            // A combo with the single SEPA entry cannot be changed. When both entries exist, the
            // user may switch between them.
            this.cbIso20022.Enabled = !isIso20022; // Read-Only if the only available is ISO
            this.cbIso20022.Invalidate();
        }



        /// <summary>
        /// Stores the choice that loadIsoFilterProperties reads back through IsPainSelected. The
        /// filter is set only when pain.001 is supported and the SEPA text is selected. Every other
        /// case clears it, including the non-ISO entry.
        /// </summary>
        public void saveIsoFilterProperties()
        {
            string liSepaCt = Strings.String74;
            string swift = Strings.String75;

            bool isPain001Supported = ValnerelFinancialBusinessFunctions.IsPain001Supported(valnerelContractId);

            if (isPain001Supported)
            {
                if (Objects.ToNonNullString(cbIso20022.SelectedItem) == liSepaCt)
                {
                    IsoFilter.Set(valnerelContractId);
                }
                else
                {
                    IsoFilter.Clear(valnerelContractId);
                }
            }
            else
            {
                IsoFilter.Clear(valnerelContractId);
            }
        }

        /// <summary>
        /// Only the description comes from the stored row. The contract number and name shown are
        /// the constructor's VALNEREL values.
        /// </summary>
        public void LoadProperties(int nContractId)
        {
            Contract objContract = new Contract(KindOfDB.UserData);

            // A missing row shows a warning and ends the dialog with Cancel before any list is
            // filled.
            if (!objContract.LoadByPrimaryKey(nContractId))
            {
                MessageBox.Show(Strings.String64, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            this.tbContract.Text = this.valnerelContractNumber;
            this.tbContractName.Text = this.valnerelContractName;
            this.tbDescription.Text = objContract.Description;

            // The assigned users must be loaded first, because the available list below is all
            // users minus those already in lbUser2.
            lbUser2.Items.Clear();
            VWContractUserCollection vWContractUserCollection = new VWContractUserCollection(KindOfDB.UserData);
            vWContractUserCollection.Query.Where(vWContractUserCollection.Query.ContractId.Equal(nContractId));
            if (vWContractUserCollection.Query.Load())
            {
                foreach (VWContractUser vWContractUser in vWContractUserCollection)
                {
                    lbUser2.Items.Add(new PropertyListBoxItem(vWContractUser.Name, vWContractUser.UserId.Value));
                }
            }

            lbUser1.Items.Clear();
            UserCollection userCollection = new UserCollection(KindOfDB.UserData);
            if (userCollection.LoadAll())
            {
                foreach (User user in userCollection)
                {
                    // Linear search over the assigned items by id. A user appears in the available
                    // list only if no assigned item has the same UserId.
                    bool found = false;
                    
                    foreach (PropertyListBoxItem propertyListBoxItem in lbUser2.Items)
                    {
                        if (user.UserId == propertyListBoxItem.Id)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == false)
                    {
                        lbUser1.Items.Add(new PropertyListBoxItem(user.Name, user.UserId.Value));
                    }
                }
            }

            // Same two-step fill as the users: assigned mandators from the contract view first,
            // then every other mandator into lbMand1.
            lbMand2.Items.Clear();
            VWContractMandatorCollection vWContractMandatorCollection = new VWContractMandatorCollection(KindOfDB.UserData);
            vWContractMandatorCollection.Query.Where(vWContractMandatorCollection.Query.ContractId.Equal(nContractId));
            if (vWContractMandatorCollection.Query.Load())
            {
                foreach (VWContractMandator vWContractMandator in vWContractMandatorCollection)
                {
                    lbMand2.Items.Add(new PropertyListBoxItem(vWContractMandator.Name, vWContractMandator.MandatorId.Value));
                }
            }

            lbMand1.Items.Clear();
            MandatorCollection mandatorCollection = new MandatorCollection(KindOfDB.UserData);
            if (mandatorCollection.LoadAll())
            {
                foreach (Mandator mandator in mandatorCollection)
                {
                    bool found = false;

                    foreach (PropertyListBoxItem propertyListBoxItem in lbMand2.Items)
                    {
                        if (mandator.MandatorId == propertyListBoxItem.Id)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == false)
                    {
                        lbMand1.Items.Add(new PropertyListBoxItem(mandator.Name, mandator.MandatorId.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Fills the lists for a new contract. Nothing is assigned except the current mandator and,
        /// when only one user exists, that user.
        /// </summary>
        public void PrepareAddEntity()
        {
            this.tbContract.Text = this.valnerelContractNumber;

            this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];

            UserCollection userCollection = new UserCollection(KindOfDB.UserData);
            if (userCollection.LoadAll())
            {
                foreach (User user in userCollection)
                {
                    // lbUser1 is sorted, so Add returns the item's sorted position. Selecting that
                    // index therefore marks the right entry.
                    int index = this.lbUser1.Items.Add(new PropertyListBoxItem(user.Name, user.UserId.Value));

                    if (user.UserId == UserContext.Instance.UserId)
                    {
                        this.lbUser1.SelectedIndex = index;
                    }
                }

                // With exactly one user, the selected entry moves to the assigned list. This is
                // the current user whenever that user is the one in the list.
                if (userCollection.Count == 1)
                {
                    Utilities.MoveSelectedListBoxItems(this.lbUser1, this.lbUser2);
                }
            }

            MandatorCollection mandatorCollection = new MandatorCollection(KindOfDB.UserData);
            if (mandatorCollection.LoadAll())
            {
                foreach (Mandator mandator in mandatorCollection)
                {
                    int index = this.lbMand1.Items.Add(new PropertyListBoxItem(mandator.Name, mandator.MandatorId.Value));

                    // The current mandator is selected and moved to lbMand2 as soon as it is
                    // added. Each new contract therefore starts assigned to it.
                    if (mandator.MandatorId == UserContext.Instance.CurrentMandatorId)
                    {
                        this.lbMand1.SelectedIndex = index;

                        Utilities.MoveSelectedListBoxItems(this.lbMand1, this.lbMand2);
                    }
                }
            }

            // More starts disabled. EnableDisableBtnMore then recomputes it from the contract
            // number and the bank selection.
            btnMore.Enabled = false;
            EnableDisableBtnMore();

            ContractCollection contractCollection = Contract.GetContractCollection();

            // The hint balloon on the contract number appears only when no contract exists yet in
            // the database.
            if (contractCollection == null || contractCollection.Count == 0)
            {
                Balloon.Instance.ShowBalloonMessage(
                    this, Strings.String11, Strings.String10,
                    ToolTipIcon.Info, this.tbContract, true);
            }
        }

        /// <summary>
        /// The right-hand lists lbUser2 and lbMand2 hold the assignments that SaveContract stores.
        /// Double-clicking an item in either list calls the matching single-item handler.
        /// </summary>
        private void btnMAllLeft_Click(object sender, EventArgs e)
        {
            Utilities.MoveAllListBoxItems(this.lbMand2, this.lbMand1);
        }

        private void btnMAllRight_Click(object sender, EventArgs e)
        {
            Utilities.MoveAllListBoxItems(this.lbMand1, this.lbMand2);
        }

        private void btnMLeft_Click(object sender, EventArgs e)
        {
            Utilities.MoveSelectedListBoxItems(this.lbMand2, this.lbMand1);
        }

        private void btnMRight_Click(object sender, EventArgs e)
        {
            Utilities.MoveSelectedListBoxItems(this.lbMand1, this.lbMand2);
        }

        private void btnUAllLeft_Click(object sender, EventArgs e)
        {
            Utilities.MoveAllListBoxItems(this.lbUser2, this.lbUser1);
        }

        private void btnUAllRight_Click(object sender, EventArgs e)
        {
            Utilities.MoveAllListBoxItems(this.lbUser1, this.lbUser2);
        }

        private void btnULeft_Click(object sender, EventArgs e)
        {
            Utilities.MoveSelectedListBoxItems(this.lbUser2, this.lbUser1);
        }

        private void btnURight_Click(object sender, EventArgs e)
        {
            Utilities.MoveSelectedListBoxItems(this.lbUser1, this.lbUser2);
        }

        /// <summary>
        /// The ISO filter is written before SaveContract runs. It is stored even when validation
        /// then fails and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            saveIsoFilterProperties();
            if (this.SaveContract())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Only a new contract asks for confirmation. For an existing one the handler does nothing
        /// else, and the dialog closes through the button's Cancel result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.contractId == 0)
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show(Strings.RejectContract, Strings.String1, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Yes)
                {
                    ValnerelFinancialBusinessFunctions valnerelDataHandler = new ValnerelFinancialBusinessFunctions();
                    // Discards the VALNEREL contract given by valnerelContractId and clearing number. No
                    // local row exists yet while contractId is 0.
                    valnerelDataHandler.DeleteContract(this.Handle, this.valnerelContractId, this.valnerelClearingNo);

                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                else
                {
                    // Answering No sets the result back to None so the dialog stays open with its
                    // edits.
                    this.DialogResult = DialogResult.None;
                }
            }					
        }

        /// <summary>
        /// Callback for ConfigureContract. It shows the activation status dialog modally and
        /// returns true when that dialog closes with OK or Cancel, false for any other result.
        /// </summary>
        private bool ShowPayNetActivationStatus() 
        {
            DlgPayNetActivationStatus DlgPayNetActivationStatus = new DlgPayNetActivationStatus();
            DialogResult dialogResult = DlgPayNetActivationStatus.ShowDialog();
            bool isOK = (dialogResult == DialogResult.OK || dialogResult == DialogResult.Cancel);
            return isOK;
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            // valnerel bank specific code
            try
            {
                // first save contract
                if (this.contractId <= 0)
                {
                    // first save this Contract[Mandator] and user settings
                    DialogResult result = System.Windows.Forms.MessageBox.Show(Strings.SaveContract, Strings.String1, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                    // A new contract must be saved before configuration. Declining the prompt, or
                    // a failed save, leaves without calling VALNEREL. Because a successful save
                    // sets contractId, a second click skips the prompt.
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    if (!this.SaveContract())
                    {
                        return;
                    }
                }

                ValnerelFinancialBusinessFunctions valnerelDataHandler = new ValnerelFinancialBusinessFunctions();
                // ShowPayNetActivationStatus is passed as a callback. A false result only shows a warning;
                // exceptions are reported by the catch below.
                if (!valnerelDataHandler.ConfigureContract(this.Handle, this.valnerelContractId, this.valnerelContractNumber, this.valnerelClearingNo, this.ShowPayNetActivationStatus))
                {
                    MessageBox.Show(Strings.EditContractError, Strings.EditContract, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                GuiUtilities.ShowErrorMessage(null, null, ex, null);
            }
        }

        /// <summary>
        /// The bank combo holds one fixed entry. This fires when DlgContract_Load selects it and
        /// re-evaluates More.
        /// </summary>
        private void cbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EnableDisableBtnMore();
        }

		#region Logic Functions

        /// <summary>
        /// Validation, the contract row and both assignment lists share one transaction scope.
        /// Complete is reached only after all of them are written, and every early return leaves
        /// the scope without it.
        /// </summary>
        private bool SaveContract()
        {
            using (esTransactionScope scope = new esTransactionScope())
            {
                // Validation runs before the lists are copied because it may move a lone user or
                // mandator into the assigned list, and that move must be saved.
                if (!this.ValidateInput(this.valnerelClearingNo, this.valnerelContractId))
                {
                    return false;
                }

                // The archive path is always null on both insert and update.
                string arcPath = null;

                if (this.contractId <= 0)
                {
                    this.contractId = Contract.InsertContract(this.tbContract.Text, arcPath, null, this.tbDescription.Text, null, this.valnerelContractId, this.valnerelClearingNo, this.valnerelContractName);

                    // If the insert fails, contractId keeps the returned value, which is <= 0. The
                    // next OK or More then tries an insert again instead of an update.
                    if (this.contractId <= 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!Contract.UpdateContract(contractId, this.tbContract.Text,
                        arcPath, null, this.tbDescription.Text, null, this.valnerelContractId,
                        this.valnerelClearingNo, this.valnerelContractName))
                    {
                        return false;
                    }
                }

                // The full contents of the assigned lists are passed as arrays, keyed by
                // contractId, for users and mandators alike.
                PropertyListBoxItem[] propertyListBoxItems = new PropertyListBoxItem[lbUser2.Items.Count];
                lbUser2.Items.CopyTo(propertyListBoxItems, 0);
                UserContract.SaveUsersForContractId(this.contractId, propertyListBoxItems);

                PropertyListBoxItem[] mandatorPropertyListBoxItems = new PropertyListBoxItem[lbMand2.Items.Count];
                lbMand2.Items.CopyTo(mandatorPropertyListBoxItems, 0);
                MandatorContract.SaveMandatorsForContractId(this.contractId, mandatorPropertyListBoxItems);

                scope.Complete();
            }

            return true;
        }

        private bool ValidateInput(string valnerelClearingNo, string valnerelContractId)
        {
            // init data from input
            int foundContractId = Contract.GetIdFromContract(this.tbContract.Text, valnerelClearingNo, valnerelContractId);
            // Lookup is by number, clearing number and VALNEREL id. If nothing matches, VALNEREL is asked
            // whether the same number exists under another VALNEREL id, and the lookup is repeated with
            // that id.
            if (foundContractId == 0)
            {
                // check contractNr+BankCode
                ValnerelFinancialBusinessFunctions valnerelDataHandlingAdapter = new ValnerelFinancialBusinessFunctions();
                string dummyContractId;
                if (valnerelDataHandlingAdapter.ExistsSameContractNumber(valnerelContractId, valnerelClearingNo, this.tbContract.Text, out dummyContractId))
                {
                    // The replacement id is only a local parameter. It changes the second lookup,
                    // but the valnerelContractId field used by SaveContract stays the same.
                    valnerelContractId = dummyContractId;
                    foundContractId = Contract.GetIdFromContract(this.tbContract.Text, valnerelClearingNo, valnerelContractId);
                }
            }

            // check if entry exists
            if (foundContractId != 0 && foundContractId != this.contractId)
            {
                this.tabControl1.SelectedTab = this.tabControl1.TabPages[0];

                Balloon.Instance.ShowBalloonMessage(this, Strings.String56, this.tbContract, true);

                return false;
            }

            // verify users
            if (this.lbUser2.Items.Count == 0)
            {
                if (this.lbUser1.Items.Count == 1)
                // If only one user
                {
                    Utilities.MoveAllListBoxItems(this.lbUser1, this.lbUser2);
                }
                else
                {
                    this.tabControl1.SelectedTab = this.tabControl1.TabPages[1];

                    Balloon.Instance.ShowBalloonMessage(this, Strings.String83, this.lbUser2, true);

                    return false;
                }
            }

            // verify mandators
            if (this.lbMand2.Items.Count == 0)
            {
                if (this.lbMand1.Items.Count == 1)
                // If only one mandator
                {
                    Utilities.MoveAllListBoxItems(this.lbMand1, this.lbMand2);
                }
                else
                {
                    this.tabControl1.SelectedTab = this.tabControl1.TabPages[2];

                    Balloon.Instance.ShowBalloonMessage(this, Strings.String84, this.lbMand2, true);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// More requires a non-empty contract number and a bank selection. If either is missing it
        /// is disabled and the help text is left unchanged.
        /// </summary>
        private void EnableDisableBtnMore()
        {
            if (this.tbContract.Text.Length > 0)
            {
                if(this.cbBank.SelectedItem != null)
                {
                    ValnerelFinancialBusinessFunctions valnerelDataHandler = new ValnerelFinancialBusinessFunctions();

                // Clearing number "3" with the PaynetMandator feature always enables More. Every
                // other bank asks VALNEREL whether configuration is available.
                if (UserContext.Instance.IsEnabled(Feature.PaynetMandator) && this.valnerelClearingNo == "3")
                {
                    this.btnMore.Enabled = true;
                    this.lbHelptext.Text = string.Format(Strings.PayNetHinweisWeitereEinstellungen, ProductInformation.GetProductTitle());
                }
                else
                {
                    this.btnMore.Enabled = valnerelDataHandler.IsConfigureContractAvailable(this.valnerelContractId, this.valnerelContractNumber, this.valnerelClearingNo);
                }
                // The no-configuration text appears only when More ended up disabled. With
                // PaynetMandator and clearing number "3", More is always enabled, so the PayNet
                // hint set above remains.
                if (!this.btnMore.Enabled)
                {
                    this.lbHelptext.Text = string.Format(Strings.NoContractConfiguration, ProductInformation.GetProductTitle());
                }

                }
                else
                {
                    this.btnMore.Enabled = false;
                    return;
                }               
            }
            else
            {
                this.btnMore.Enabled = false;
                return;
            }
        }
		
		/// <summary>
		/// Both tbContract and tbDescription are wired here, so every edit to either re-evaluates
		/// More.
		/// </summary>
		private void OnContractTextChanged(object sender, EventArgs e)
		{
			this.EnableDisableBtnMore();
		}
		#endregion
	}
}
