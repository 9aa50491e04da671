/*
 * Runs a three-page wizard that decides how pending payments are submitted: as a transfer through
 * a bank contract, or as an exported payment file. It exposes the choices through read-only
 * properties after it closes with OK. Page 0 is either the list of payment summaries or, in import
 * mode, the payment file to analyse; page 1 lists contracts for the chosen clearing number; page 2
 * shows a summary and the ISO 20022 and non-SEPA options. NextPageRequested drives the flow
 * through PrepareStepContract or ImportPrepareStepContract and then PrepareStepStart, which share
 * the target clearing number and the sepaSupported and painEnabled flags. FinishRequested copies
 * the selections into fields, writes them back to the user profile and updates the contract's
 * config XML.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Wizard;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using DalSettings = ZalroRix.Shared.DAL.DalUserData.Settings;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgPaymentSubmitWizard : DlgParent
    {
        /// <summary>
        /// When true, Load ticks the transfer checkbox and locks it, so the file-export path cannot
        /// be chosen; the disableAutoPayment flag in Load is applied afterwards and wins over this.
        /// </summary>
        private bool AutomaticFileTransfer { get; set; }

        private Iso20022Function.Notification sepaNotification = Iso20022Function.Notification.SIA; //Default SIA

        private string bankTechnicalName;
        private string contractNumber;
        private int contractId;
        private string valnerelContractId;
        private string valnerelClearingNo;
        private string paymentImportFileName;
        private string paymentFileName;
        private bool archivwelleTros;
        private bool printJournal;

        private int numberOfPayments;
        private decimal totalAmount;
        private string nameOfBank;
        private PaymentFormat paymentFormat;
        /// <summary>
        /// Null means the PostFinance express checkbox was hidden and the option does not apply;
        /// GetPostFinanceSettings fills this at finish.
        /// </summary>
        private PaymentRequestBag.PostFinanceExpressFormat? postFinanceExpress;
        /// <summary>
        /// Null when the salary checkbox was hidden; otherwise true or false from its tick state.
        /// </summary>
        private bool? postFinanceSalary;
        private Iso20022Function.Priority sepaPriority;
        private Iso20022Function.Aos sepaAos;
        /// <summary>
        /// Stays null unless, at finish, the non-SEPA panel is visible or the contract type is
        /// DIRECTNET.
        /// </summary>
        private uint? valnerelNotificationSType;

        /// <summary>
        /// Optional pain.001 data whose CLevel table is only read to count salary payments for the
        /// target clearing number.
        /// </summary>
        DataSet pain001Set;
        /// <summary>
        /// Number of salary payments found by SetSalaryPaymentCount; any value above zero steers
        /// the notification choice towards CND.
        /// </summary>
        int salaryPaymentCount;
        /// <summary>
        /// Set only by the DataSet constructor; Load applies it last, so it overrides both the
        /// profile setting and AutomaticFileTransfer.
        /// </summary>
        bool disableAutoPayment;

        public string BankTechnicalName { get { return bankTechnicalName; } }
        public string ContractNumber { get { return contractNumber; } }
        public int ContractId { get { return contractId; } }
        public string ValnerelContractId { get { return valnerelContractId; } }
        public string ValnerelClearingNo { get { return valnerelClearingNo; } }
        public string PaymentImportFileName { get { return paymentImportFileName; } }
        public string PaymentFileName { get { return paymentFileName; } }
        public bool ArchivwelleTros { get { return archivwelleTros; } }
        public bool PrintJournal { get { return printJournal; } }
        public int NumberOfPayments { get { return numberOfPayments; } }
        public decimal TotalAmount { get { return totalAmount; } }
        public string NameOfBank { get { return nameOfBank; } }
        public PaymentFormat PaymentFormat { get { return paymentFormat; } }
        public PaymentRequestBag.PostFinanceExpressFormat? PostFinanceExpress { get { return postFinanceExpress; } }
        public bool? PostFinanceSalary { get { return postFinanceSalary; } }

        public Iso20022Function.Notification SepaNotification { get { return sepaNotification; } }
        public Iso20022Function.Priority SepaPriority { get { return sepaPriority; } }
        public Iso20022Function.Aos SepaAos { get { return sepaAos; } }
        public uint? ValnerelNotificationSType { get { return valnerelNotificationSType; } }

        private bool buttonSubmitEnabled = true;
        public bool ButtonSubmitEnabled { get {return buttonSubmitEnabled; } }

        public Dictionary<string, int> CurrentNotificationValue { get; set; }

        /// <summary>
        /// Clearing number used for the summary page, the notification list and the profile keys.
        /// ValidateFile, PrepareStepStart, ImportPrepareStepStart and cbTransfer_CheckedChanged
        /// overwrite it, so its value depends on the last step run.
        /// </summary>
        string targetValnerelClearingNo = string.Empty;
        int targetAnzahl;
        decimal targetAmount;
        /// <summary>
        /// Recomputed on each PrepareStepStart; together with painEnabled it decides whether the
        /// SEPA panel or the non-SEPA panel is shown.
        /// </summary>
        bool sepaSupported;
        bool painEnabled;
        /// <summary>
        /// Next number for the %S placeholder in generated file names, kept in the range 1 to 999
        /// by GetFileSequence.
        /// </summary>
        int fileSequenceNumber;

        /// <summary>
        /// Payment mode: removes the import page so that the pages are the summary list, the
        /// contracts and the start page. InitWizard runs after the removal so it sees the final
        /// page set.
        /// </summary>
        public DlgPaymentSubmitWizard()
        {
            this.AutomaticFileTransfer = false;
            this.isImport = false;
            InitializeComponent();

            this.wizardPages1.TabPages.RemoveAt(1);
            this.wizardPages1.InitWizard(lblTitle, lblSubTitle, btnBack, btnNext);
        }

        /// <summary>
        /// Same page set as the default constructor, but keeps the pain.001 data for the salary
        /// count and may lock out automatic transfer.
        /// </summary>
        public DlgPaymentSubmitWizard(DataSet pain001Set, bool disableAutoPayment = false) {
            this.disableAutoPayment = disableAutoPayment;
            this.AutomaticFileTransfer = false;
            this.pain001Set = pain001Set;
            this.isImport = false;
            InitializeComponent();

            this.wizardPages1.TabPages.RemoveAt(1);
            this.wizardPages1.InitWizard(lblTitle, lblSubTitle, btnBack, btnNext);
        }

        /// <summary>
        /// The designer adds pages in the order summary list, import file, contracts, start. Import
        /// mode removes the first of these, payment mode the second, so index 0 is always the page
        /// that fits the mode.
        /// </summary>
        public DlgPaymentSubmitWizard(bool IsImp, bool automaticFileTransfer)
        {
            this.AutomaticFileTransfer = automaticFileTransfer;
            this.isImport = IsImp;
            InitializeComponent();

            if (isImport)
                this.wizardPages1.TabPages.RemoveAt(0);
            else
                this.wizardPages1.TabPages.RemoveAt(1);

            this.wizardPages1.InitWizard(lblTitle, lblSubTitle, btnBack, btnNext);
            this.wizardPages1.SelectedIndex = 0;
        }

        /// <summary>
        /// Restores profile settings, fills the payment summary list and opens the first page that
        /// needs input. Runs after the constructor's page removal, so page indexes here are
        /// post-removal.
        /// </summary>
        private void DlgWizardTest_Load(object sender, EventArgs e)
        {
            Icon = Icon.FromHandle(Images.page_white_put.GetHicon());
            cbJournal.Checked = DalSettings.GetProfileBool("IxsaTro", "PrintJournal", true);
            if (AutomaticFileTransfer)
            {
                cbTransfer.Checked = true;
                cbTransfer.Enabled = false;
            }
            else
            {
                cbTransfer.Checked = DalSettings.GetProfileBool("IxsaTro", "AutoTransfer", true);
            }
            // Called directly because assigning Checked raises no event when the value does not
            // change, and the dependent controls must still be set to match.
            cbTransfer_CheckedChanged(null, null);
            // Reads the sequence number before any file name is generated in PrepareStepContract.
            GetFileSequence();

            ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
            // A null list means no clearing-number restriction; otherwise only summaries whose
            // clearing number is in the list are shown.
            IList<string> enabledClearingNr = UserContext.Instance.GetEnabledClearingNr(Feature.IxsaTro, null);
            VWPayPaymentSummaryCollection payments = VWPayPaymentSummary.GetCollection();
            if (payments.LoadAll())
            {
                foreach (VWPayPaymentSummary tmp in payments)
                {
                    if (enabledClearingNr == null || enabledClearingNr.Contains(tmp.PayValnerelClearingNo))
                    {
                        if (valnerel.IsContractAllowed(valnerelClearingNo))
                            if (tmp.PayValnerelClearingNo != "3") //VISA
                                listBox1.Items.Add(tmp);
                    }
                }
            }

            // Selecting the first entry fills the count and total labels through
            // listBox1_SelectedIndexChanged.
            if (listBox1.Items.Count>0) 
                listBox1.SelectedIndex = 0;

            // Dass Payment File einlesen?
            if (isImport)
            {
                wizardPages1.ShowPage(0);
            }
            else
            {
                // With exactly one summary, the contract list is built at once and the wizard
                // opens on page 1 whatever count PrepareStepContract returns; with none or
                // several, the user picks on page 0.
                if (listBox1.Items.Count == 1)
                {
                    if (PrepareStepContract(null) == 1)
                        wizardPages1.ShowPage(1);
                    else
                        wizardPages1.ShowPage(1);
                }
                else
                {
                    wizardPages1.ShowPage(0);
                }
            }
            // Applied after the page is shown, so it overrides the transfer state set earlier in
            // this method.
            if (disableAutoPayment) {
                cbTransfer.Checked = false;
                cbTransfer.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the count and total of the selected summary and sets up the ISO file checkbox for
        /// its clearing number; clears the labels when nothing is selected.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            VWPayPaymentSummary payment = (VWPayPaymentSummary)listBox1.SelectedItem;
            if (payment == null)
            {
                lblAnzahl.Text = lblTotal.Text = string.Empty;
                return;
            }

            lblAnzahl.Text = payment.Anzahl.ToString();
            // Total.Value throws if the total is null; the format gives two decimals with group
            // separators, e.g. 1234.5 becomes 1,234.50 in a culture that uses a comma for
            // grouping.
            lblTotal.Text = payment.Total.Value.ToString("#,##0.00");

            SetCbIsoFileVisibility(payment.PayValnerelClearingNo);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Lets the user choose the export target. Clearing number "1" proposes the extension ezag,
        /// any other one dta, and the current text box value seeds the dialog.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (((VWPayPaymentSummary)listBox1.SelectedItem).PayValnerelClearingNo == "1")
                saveFileDialog1.DefaultExt = "ezag";
            else
                saveFileDialog1.DefaultExt = "dta";

            saveFileDialog1.FileName = tbFilename.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) tbFilename.Text = saveFileDialog1.FileName;
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            this.btnNext.PerformClick();
        }

        private void listBox2_DoubleClick(object sender, EventArgs e)
        {
            this.btnNext.PerformClick();
        }

        /// <summary>
        /// Switches between transfer mode and file mode. File mode enables the name controls and
        /// the ISO file checkbox; transfer mode enables the contract list.
        /// </summary>
        private void cbTransfer_CheckedChanged(object sender, EventArgs e)
        {
            this.lblTransfer.Enabled = !cbTransfer.Checked;
            this.tbFilename.Enabled = !cbTransfer.Checked;
            this.btnSearch.Enabled = !cbTransfer.Checked;
            // Moves focus to an empty file name box so the user sees what is still required in
            // file mode.
            if (tbFilename.Enabled && tbFilename.Text.Length < 1) tbFilename.Focus();

            if (cbTransfer.Checked)
            {
                // In transfer mode a contract must be selected for page 1 to advance, so the first
                // one is chosen if none is.
                if (listBox2.Items.Count > 0 && listBox2.SelectedIndex < 0)
                {
                    listBox2.SelectedIndex = 0;
                }
                cbIsoFile.Visible = false;
            }
            else
            {
                // Copies the summary's clearing number into targetValnerelClearingNo, which later
                // drives the SEPA options and profile keys in file mode.
                if (listBox1 != null && listBox1.SelectedItem != null)
                {
                    VWPayPaymentSummary paymentSummary = (VWPayPaymentSummary)listBox1.SelectedItem;
                    targetValnerelClearingNo = paymentSummary.PayValnerelClearingNo;
                    SetCbIsoFileVisibility(targetValnerelClearingNo);
                }
                // Clearing the contract selection makes ContractMandatorUser return null while in
                // file mode.
                listBox2.SelectedItems.Clear();
            }

            this.listBox2.Enabled = cbTransfer.Checked;
            lblContractTitle.Visible = cbTransfer.Checked;
            lblStartContract.Visible = cbTransfer.Checked;            
        }

        /// <summary>
        /// Enter acts as the Next button on every page.
        /// </summary>
        private void DlgWizardTest_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) this.btnNext.PerformClick();
        }

        /// <summary>
        /// Returns the page to show; steps back one and never goes below 0.
        /// </summary>
        int wizardPages1_PreviousPageRequested(int pageIndex)
        {
            if (pageIndex > 0)
                pageIndex--;
            else
                pageIndex = 0;
            return pageIndex;
        }

        /// <summary>
        /// Selected contract on page 1, or null when nothing is selected or the selected entry is
        /// of another type.
        /// </summary>
        VWContractMandatorUser ContractMandatorUser
        {
            get
            {
                if (listBox2 != null && listBox2.SelectedItem != null && listBox2.SelectedItem is VWContractMandatorUser)
                    return (VWContractMandatorUser)listBox2.SelectedItem;

                return null;
            }
        }

        /// <summary>
        /// Returns the page to show next: pageIndex plus one to advance, unchanged to stay on the
        /// current page after a failed check.
        /// </summary>
        int wizardPages1_NextPageRequested(int pageIndex)
        {
            VWContractMandatorUser currentContractMandatorUser = ContractMandatorUser;

            switch (wizardPages1.CurrentPageIndex)
            {
                case 0:
                    // Import mode: the file must pass ValidateFile, which also sets the target
                    // clearing number that ImportPrepareStepContract lists contracts for.
                    if (isImport)
                    {
                        if (ValidateFile())
                        {
                            pageIndex++;
                            ImportPrepareStepContract(null);
                        }
                    }
                    else
                    {
                        // Payment mode needs at least one summary; with an empty list a message is
                        // shown and the page does not change.
                        if (listBox1.Items.Count > 0)
                        {
                            pageIndex++;
                            PrepareStepContract(null);
                        }
                        else
                        {
                            MessageBox.Show(this, Strings.String323, Strings.String234, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    break;
                case 1:
                    bool hasValidContract = true;
                    if (cbTransfer.Checked)
                    {
                        // Leaving the switch here keeps pageIndex unchanged, so the wizard stays
                        // on the contract page.
                        if (currentContractMandatorUser == null)
                            break; //Keinen Ctr ausgewählt
                        else if (currentContractMandatorUser.ContractId.Value != 0)
                            hasValidContract = true;
                        else if (UserContext.Instance.UserIsAdmin) //Erfasse einen neuen Contract
                        {
                            ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
                            using (new DisableApplicationWaitCursor())
                            {
                                // The form is disabled while AddContract shows its own UI with
                                // this window as owner, and re-enabled before the result is
                                // checked.
                                Enabled = false;
                                string newCreatedValnerelContractId, contractNo, contractType, bankConnecionType, clearingNo;
                                bool contractAdded = valnerel.AddContract(this.Handle, out newCreatedValnerelContractId, out contractNo, out contractType, out bankConnecionType, out clearingNo, out _);
                                Enabled = true;
                                if (!contractAdded)
                                {
                                    hasValidContract = false;
                                    break;
                                }
                                // Both values empty means the contract creation was left before
                                // completion; the wizard stays on the page.
                                if (string.IsNullOrEmpty(newCreatedValnerelContractId) && string.IsNullOrEmpty(contractType))
                                {
                                    hasValidContract = false;
                                    break;
                                }   // user hat Kontenabfrage abgebrochen
                                using (new ShowWaitCursor(this))
                                {
                                    if (this.isImport == true) {
                                        // Wenn der neue Contract noch nicht verwendet wird, dann ensprechende Kategorien und Felder automatisch anlegen (aber noch nicht importieren und bestätigen)
                                        GuiUtilities.AutoSaveContract(base.ParentForm, newCreatedValnerelContractId, clearingNo, contractNo, "", null);
                                        // After the new contract is saved and the change event is
                                        // raised, the contract list is rebuilt with the new
                                        // clearing number passed as the id to preselect.
                                        EventCenter.FireContractChanged();
                                        ImportPrepareStepContract(clearingNo);
                                    }
                                    else {
                                        // Wenn der neue Contract noch nicht verwendet wird, dann ensprechende Kategorien und Felder automatisch anlegen
                                        VWPayPaymentSummary payment = (VWPayPaymentSummary)listBox1.SelectedItem;
                                        GuiUtilities.AutoSaveContract(base.ParentForm, newCreatedValnerelContractId, clearingNo, contractNo, payment.PayValnerelClearingNo, null);
                                        EventCenter.FireContractChanged();
                                        PrepareStepContract(clearingNo);
                                    }
                                }
                            }
                            // Even after a successful creation the page does not advance, so the
                            // user sees the refreshed list with the new contract selected and
                            // presses Next again.
                            hasValidContract = false; 
                        }
                    }
                    else
                    {
                        // File mode needs only a target file name.
                        if (!ValidateTransfer())
                        {
                            hasValidContract = false;
                        }
                    }
                    if (hasValidContract)
                    {
                        if (this.isImport == true)
                        {
                            pageIndex++;
                            PrepareStepStart();
                        }
                        else
                        {
                            pageIndex++;
                            // PrepareStepStart returns true on every path that completes, so in
                            // payment mode the page index stays advanced unless it throws.
                            if (PrepareStepStart() == false)
                                pageIndex--;
                        }
                    }
                    break;
                // Page 2 is the last page; the index goes one past it.
                case 2:
                    pageIndex++;
                    break;
            }

            return pageIndex;
        }

        /// <summary>
        /// Copies the wizard state into the public fields, saves the user's choices to the profile,
        /// stores non-SEPA settings on the contract, then closes with OK.
        /// </summary>
        void wizardPages1_FinishRequested()
        {
            VWContractMandatorUser mandatorUser = ContractMandatorUser;

            // In import mode these values are not taken from a summary; count and total keep their
            // field values and the clearing number is only set below for transfers.
            if (!this.isImport)
            {
                VWPayPaymentSummary payment = (VWPayPaymentSummary)listBox1.SelectedItem;

                this.bankTechnicalName = payment.PayTechBankName;
                this.nameOfBank = BankClearing.Instance.GetBankName(payment.PayValnerelClearingNo);
                this.totalAmount = payment.Total ?? 0;
                this.numberOfPayments = payment.Anzahl ?? 0;
                this.valnerelClearingNo = payment.PayValnerelClearingNo;
            }

            this.paymentFileName = string.Empty;

            if (cbTransfer.Checked)
            {
                this.contractId = mandatorUser.ContractId.Value;
                this.valnerelContractId = mandatorUser.ValnerelContractId;
                this.valnerelClearingNo = mandatorUser.ValnerelClearingNo;
                // The placeholder entry has ContractId 0 and gets an empty contract number instead
                // of its display text.
                this.contractNumber = mandatorUser.ContractId == 0 ? string.Empty : mandatorUser.ContractNo;
            }
            else
                this.paymentFileName = tbFilename.Text;

            ValnerelFinancialBusinessFunctions valnerelBF = new ValnerelFinancialBusinessFunctions();
            // The first entry of the format list is used; in import mode this replaces the format
            // found by ValidateFile.
            paymentFormat = valnerelBF.GetPaymentFormat(valnerelClearingNo)[0];
            archivwelleTros = true;
            printJournal = cbJournal.Checked;

            DalSettings.WriteProfileBool("IxsaTro", "PrintJournal", cbJournal.Checked);
            DalSettings.WriteProfileBool("IxsaTro", "AutoTransfer", cbTransfer.Checked);
            // Only an enabled ISO checkbox is saved; when ExportOnlyIso20022 forces and locks it,
            // the stored per-bank preference is left as it is.
            if (cbIsoFile != null && cbIsoFile.Enabled)
            {
                DalSettings.WriteProfileBool("IxsaTro", string.Format("CreateIso20022_{0}", valnerelClearingNo), cbIsoFile.Checked);
            }

            if (this.sepaSupported)
            {
                // pain.001 (PaymentFormat.Sepa is the EZAG stream of PostFinance in Shared.Core's enum, see
                // TransferPendingPaymentsManager's format switch).
                if (this.painEnabled)
                    paymentFormat = PaymentFormat.Pain001;
                // SelectedValue holds the integer Key of the bound NotificationItem; Enum.Parse
                // accepts its numeric string form.
                this.sepaNotification = (Iso20022Function.Notification)Enum.Parse(typeof(Iso20022Function.Notification), cbAvis.SelectedValue.ToString());

                // With salary payments, CND is the value SetSepaNotificationState picks on its
                // own, so it is not stored; only another explicit choice is saved. Without salary
                // payments, every choice is saved.
                if (salaryPaymentCount > 0)
                {
                    if ((int)cbAvis.SelectedValue != (int)Iso20022Function.Notification.CND)
                        DalSettings.WriteProfileInt("SepaNotification", valnerelClearingNo, (int)cbAvis.SelectedValue);
                }
                else
                    DalSettings.WriteProfileInt("SepaNotification", valnerelClearingNo, (int)cbAvis.SelectedValue);
                // Starting point: normal priority and no extra flags; the visible controls then
                // adjust these.
                sepaPriority = Iso20022Function.Priority.NORM;
                sepaAos = Iso20022Function.Aos.None;

                // Priority option buttons (shown for clearing number "1"): rbPrio adds the
                // EZAG_PRIO flag and keeps priority NORM, rbExpress sets priority HIGH. For
                // example, rbPrio with rbNo gives Aos EZAG_PRIO | EZAG_NORETRY and priority NORM,
                // which SetupSepaOptions reads back as rbPrio and rbNo.
                if (panelSepaAusfuehrung.Visible) {
                    if (this.rbPrio.Checked) {
                        sepaAos |= Iso20022Function.Aos.EZAG_PRIO;
                    }
                    else if (this.rbExpress.Checked) {
                        sepaPriority = Iso20022Function.Priority.HIGH;
                    }
                    DalSettings.WriteProfileInt("SepaExecution", valnerelClearingNo, (int)sepaPriority);
                }
                else if (panelExpressIsoBank.Visible) {
                    if (cbExpressIsoBank.Checked) {
                        sepaPriority = Iso20022Function.Priority.HIGH;
                    }
                    else {
                        sepaPriority = Iso20022Function.Priority.NORM;
                    }
                }

                if (this.panelSepaMehrfach.Visible) {
                    // rbNo adds EZAG_NORETRY; rbYes adds no flag.
                    sepaAos |= rbYes.Checked ? Iso20022Function.Aos.None : Iso20022Function.Aos.EZAG_NORETRY;
                    // This key uses targetValnerelClearingNo, while SepaExecution and SepaNotification
                    // use valnerelClearingNo.
                    DalSettings.WriteProfileInt("SepaAos", targetValnerelClearingNo, (int)sepaAos);
                }
            }
            // The path is saved even in transfer mode; GetFilename later uses only its directory
            // part.
            DalSettings.WriteProfileString("IxsaTro", "PaymentFilenamePath", tbFilename.Text);
            GetPostFinanceSettings(out postFinanceExpress, out postFinanceSalary);

            // The result is set before the remaining saves, and Close at the end returns it to the
            // caller.
            DialogResult = DialogResult.OK;

            // The sequence number is only saved here, so a cancelled wizard does not use up a
            // number.
            SaveFileSequence();

            // In file mode contractId is not assigned in this method, so the lookup uses whatever
            // the field already holds.
            Contract contract = Contract.GetContract(this.contractId, DbOpenMode.ReadOnly);
            if (panelNonSEPA1.Visible)
            {
                // For non-SEPA output the panel's settings are read and its GUI XML is written
                // into the contract's ConfigInfo, so the same selection is restored next time
                // through SetGUIfromDB.
                valnerelNotificationSType = panelNonSEPA1.GetValnerelNotificationSType();
                string guiXmlContract = panelNonSEPA1.GetGUIXml();
                if (contract != null)
                {
                    contract.ConfigInfo = guiXmlContract;
                    Contract.UpdateContract(contract.ContractId.Value, contract.ContractNo, contract.BankTechnicalName, contract.BankConnectionTypeName, contract.Description, contract.ConfigInfo, contract.ValnerelContractId, contract.ValnerelClearingNo, contract.ContractName);
                }
            }
            else
            {
                if (contract != null)
                {
                    // When the panel is hidden, only DIRECTNET contracts derive an S-type, mapping
                    // the chosen ISO notification through DirectNetNotification.
                    if (valnerelBF.GetContractType(contract.ValnerelContractId) == "DIRECTNET")
                    {
                        valnerelNotificationSType = DirectNetNotification.GetIsoParameter(this.sepaNotification);
                    }
                }
            }

            this.Close();
        }

        /// <summary>
        /// Sets each output to null when its checkbox is hidden, so callers can tell "not offered"
        /// from "unticked". The express checkbox maps to CH_DOM_D when ticked and CH_DOM_S when
        /// not.
        /// </summary>
        void GetPostFinanceSettings(out PaymentRequestBag.PostFinanceExpressFormat? postFinanceExpress, out bool? postFinanceSalary)
        {
            postFinanceExpress = null;
            postFinanceSalary = null;

            if (this.panelNonSEPA1.cbPostExpress.Visible)
            {
                if (this.panelNonSEPA1.cbPostExpress.Checked)
                    postFinanceExpress = PaymentRequestBag.PostFinanceExpressFormat.CH_DOM_D;
                else
                    postFinanceExpress = PaymentRequestBag.PostFinanceExpressFormat.CH_DOM_S;
            }

            if (this.panelNonSEPA1.cbPostSalary.Visible)
            {
                if (this.panelNonSEPA1.cbPostSalary.Checked)
                    postFinanceSalary = true;
                else
                    postFinanceSalary = false;
            }
        }

        /// <summary>
        /// The last page (index 2) gets String60 on the Next button, every other page String61.
        /// </summary>
        void wizardPages1_BeforeShowPage(int pageIndex)
        {
            if (pageIndex == 2)
            {
                btnNext.Text = Strings.String60;
            }
            else
                btnNext.Text = Strings.String61;
        }

        /// <summary>
        /// Moves focus to the list of the page just shown. On the last page Next is enabled only if
        /// the non-SEPA panel reports a complete selection, and file mode gets its own title.
        /// </summary>
        void wizardPages1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (wizardPages1.CurrentPageIndex)
            {
                case 0:
                    this.listBox1.Select();
                    break;
                case 1:
                    this.listBox2.Select();
                    break;
                case 2:
                    if (panelNonSEPA1.Visible)
                        btnNext.Enabled = panelNonSEPA1.CheckUserSelection();

                    if (!cbTransfer.Checked)
                        wizardPages1.SetTabTitle(Strings.CreateDtaTitle, Strings.CreateDatSubTitle);
                    break;
            }
        }

        /// <summary>
        /// Sets the ISO 20022 checkbox for one clearing number. The order matters: reset, then the
        /// SendOnly rule, then the ExportOnly rule, then the stored preference.
        /// </summary>
        private void SetCbIsoFileVisibility(string valnerelClearingNo)
        {
            cbIsoFile.Enabled = true;
            cbIsoFile.Checked = false;
            // The checkbox is offered only in file mode; transfer mode takes the ISO decision from
            // the contract in PrepareStepStart.
            cbIsoFile.Visible = !cbTransfer.Checked;

            if (cbIsoFile.Visible && BankFeature.SendOnlyIso20022(valnerelClearingNo))
            {
                cbIsoFile.Checked = true;
            }

            // ExportOnlyIso20022 forces the box on and locks it, even while it is hidden.
            if (BankFeature.ExportOnlyIso20022(valnerelClearingNo))
            {
                cbIsoFile.Checked = true;
                cbIsoFile.Enabled = false;
            }

            // The stored preference (default true) is read only when no rule has already ticked
            // the box; an unticked stored value leaves it off.
            if (cbIsoFile.Enabled && !cbIsoFile.Checked)
                cbIsoFile.Checked = DalSettings.GetProfileBool("IxsaTro", string.Format("CreateIso20022_{0}", valnerelClearingNo), true);
        }

        /// <summary>
        /// Import-mode version of PrepareStepContract: lists contracts for the clearing number
        /// found in the import file and copies the import path into the target file name box.
        /// Returns the number of list entries, placeholder included.
        /// </summary>
        int ImportPrepareStepContract(string newCreatedValnerelContractId)
        {
            listBox2.Items.Clear();
            // Stays -1 unless an entry matches the id passed in, in which case that entry is
            // selected after the default first one.
            int indexAktCreatedContract = -1; // Falls ein neuer Contract erstellt wurde, diesen markieren

            string bankName = BankClearing.Instance.GetBankName(targetValnerelClearingNo);
            lblFinanz.Text = string.Format(Strings.String58, bankName);
            lblStartBank.Text = bankName;
            this.tbFilename.Text = this.tbImportFilename.Text;

            if (!string.IsNullOrEmpty(targetValnerelClearingNo))
            {
                using (new ShowWaitCursor(this))
                {
                    ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
                    VWContractMandatorUserCollection contracts = valnerel.GetVWContractMandatorUserCollection(UserContext.Instance.UserId, UserContext.Instance.CurrentMandatorId, targetValnerelClearingNo);
                    foreach (VWContractMandatorUser mandatorUser in contracts)
                    {
                        // A contract is listed only if it is to be shown and allowed, and its
                        // clearing number is not "3".
                        if (ValnerelFinancialBusinessFunctions.IsValnerelContractToShow(mandatorUser.ValnerelContractId) && valnerel.IsContractAllowed(mandatorUser.ValnerelContractId))
                        {
                            if (mandatorUser.ValnerelClearingNo != "3") //VISA
                            {
                                int index = listBox2.Items.Add(mandatorUser);
                                if (newCreatedValnerelContractId != null && newCreatedValnerelContractId == mandatorUser.ValnerelContractId)
                                {
                                    indexAktCreatedContract = index;
                                }
                            }
                        }
                    }
                }
            }
            // Eine Option ohne Contract hinzufügen
            if (UserContext.Instance.UserIsAdmin)
            {
                // als Administrator darf man Karten ohne Contract erfassen
                VWContractMandatorUser vwCtrMandUser = new VWContractMandatorUser();
                // Admins always get an extra entry with id 0 at the end, which page 1 turns into
                // contract creation.
                vwCtrMandUser.ContractId = 0;
                vwCtrMandUser.ContractNo = Strings.String59;
                vwCtrMandUser.BankConnectionTypeName = string.Empty;
                listBox2.Items.Add(vwCtrMandUser);
            }
            else
            {
                // Non-admins get a placeholder only when no contract was listed, so the list is
                // never empty.
                if (listBox2.Items.Count == 0)
                {
                    // es sind gar keine Contracts vorhanden
                    VWContractMandatorUser vwCtrMandUser = new VWContractMandatorUser();
                    vwCtrMandUser.ContractId = 0;
                    vwCtrMandUser.ContractNo = Strings.String319;
                    vwCtrMandUser.BankConnectionTypeName = string.Empty;
                    listBox2.Items.Add(vwCtrMandUser);
                }
            }

            if (listBox2.Items.Count > 0)
                listBox2.SelectedIndex = 0;

            if (indexAktCreatedContract != -1)
            {
                listBox2.SelectedIndex = indexAktCreatedContract; // markiert Eintrag im Array
            }

            return listBox2.Items.Count;
        }

        /// <summary>
        /// Fills the summary labels from the analysed import file and recomputes the ISO flags from
        /// the selected contract and the file's format. PrepareStepStart calls this and then resets
        /// and recomputes sepaSupported and painEnabled itself.
        /// </summary>
        void ImportPrepareStepStart()
        {
            lblStartBank.Text = BankClearing.Instance.GetBankName(targetValnerelClearingNo);
            lblStartAnzahl.Text = targetAnzahl.ToString();
            lblStartTotal.Text = targetAmount.ToString("#,##0.00");

            targetValnerelClearingNo = string.Empty;
            sepaSupported = false;
            painEnabled = false;
            
            VWContractMandatorUser mandatorUser = ContractMandatorUser;

            lblStartContract.Text = mandatorUser.ContractNo;
            this.targetValnerelClearingNo = mandatorUser.ValnerelClearingNo;
            // SEPA applies only if the bank supports pain.001 and ValidateFile found the file to
            // be in that format.
            sepaSupported = BankFeature.Pain001Supported(targetValnerelClearingNo) && this.PaymentFormat == PaymentFormat.Pain001;
            painEnabled = sepaSupported;

            ShowOrHidePostFinanceExpressAndSalary(targetValnerelClearingNo);
        }

        /// <summary>
        /// Rebuilds the contract list for the selected payment summary and proposes an export file
        /// name. Returns the number of entries, placeholder included.
        /// </summary>
        int PrepareStepContract(string newCreatedValnerelContractId)
        {
            // The Next button is disabled during the slow lookup and restored in finally, even if
            // loading throws; a null saved state is not restored.
            Boolean? btnNextShadow = this.btnNext?.Enabled;
            if (this.btnNext != null) {
                this.btnNext.Enabled = false;
            }
            try {
                VWPayPaymentSummary paymentSummary = (VWPayPaymentSummary)listBox1.SelectedItem;
                int indexAktCreatedContract = -1; // Falls ein neuer Contract erstellt wurde, diesen markieren

                listBox2.Items.Clear();

                string bankName = BankClearing.Instance.GetBankName(paymentSummary.PayValnerelClearingNo);
                lblFinanz.Text = string.Format(Strings.String58, bankName);
                lblStartBank.Text = bankName;

                if (!string.IsNullOrEmpty(paymentSummary.PayValnerelClearingNo)) {
                    VWContractMandatorUserCollection contracts = null;
                    using (new ShowWaitCursor(this)) {   // Kann länger dauern (Zugriff auf DB, Licence-DB, etc)
                        ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
                        contracts = valnerel.GetVWContractMandatorUserCollection(UserContext.Instance.UserId, UserContext.Instance.CurrentMandatorId, paymentSummary.PayValnerelClearingNo);

                        foreach (VWContractMandatorUser mandatorUser in contracts) {
                            // A contract is listed only if it is to be shown and allowed, and its
                            // clearing number is not "3".
                            if (ValnerelFinancialBusinessFunctions.IsValnerelContractToShow(mandatorUser.ValnerelContractId) && valnerel.IsContractAllowed(mandatorUser.ValnerelContractId) && mandatorUser.ValnerelClearingNo != "3")    //VISA
                            {
                                int index = listBox2.Items.Add(mandatorUser);
                                if (newCreatedValnerelContractId != null && newCreatedValnerelContractId == mandatorUser.ValnerelContractId) {
                                    indexAktCreatedContract = index;
                                }
                            }
                        }
                    }
                    // The proposed file name depends on the clearing number and on
                    // fileSequenceNumber, so GetFileSequence must have run first, as Load does.
                    tbFilename.Text = GetFilename(paymentSummary.PayValnerelClearingNo);
                }

                // Eine Option ohne Contract hinzufügen
                if (UserContext.Instance.UserIsAdmin) {
                    // als Administrator darf man Karten ohne Contract erfassen
                    VWContractMandatorUser vwCtrMandUser = new VWContractMandatorUser();
                    vwCtrMandUser.ContractId = 0;
                    vwCtrMandUser.ContractNo = Strings.String59;
                    vwCtrMandUser.BankConnectionTypeName = string.Empty;
                    listBox2.Items.Add(vwCtrMandUser);
                }
                else {
                    if (listBox2.Items.Count == 0) {
                        // es sind gar keine Contracts vorhanden
                        VWContractMandatorUser vwCtrMandUser = new VWContractMandatorUser();
                        vwCtrMandUser.ContractId = 0;
                        vwCtrMandUser.ContractNo = Strings.String319;
                        vwCtrMandUser.BankConnectionTypeName = string.Empty;
                        listBox2.Items.Add(vwCtrMandUser);
                    }
                }

                // The first entry is preselected only in transfer mode; in file mode the list
                // stays unselected so ContractMandatorUser is null.
                if (listBox2.Items.Count > 0 && this.cbTransfer.Checked)
                    listBox2.SelectedIndex = 0;

                // A newly created contract takes precedence over the default first entry, even in
                // file mode.
                if (indexAktCreatedContract != -1) {
                    listBox2.SelectedIndex = indexAktCreatedContract; // markiert Eintrag im Array
                }

                return listBox2.Items.Count;
            }
            finally {
                if (this.btnNext != null && btnNextShadow != null) {
                    this.btnNext.Enabled = (bool)btnNextShadow;
                }
            }
        }

        /// <summary>
        /// Fills the start page and decides which output options it shows. The calls at the end
        /// depend on sepaSupported, painEnabled, cbPain and salaryPaymentCount being set first.
        /// </summary>
        bool PrepareStepStart()
        {
            if (this.isImport)
            {
                ImportPrepareStepStart();
            }
            else
            {
                VWPayPaymentSummary paymentSummary = (VWPayPaymentSummary)listBox1.SelectedItem;
                lblStartBank.Text = BankClearing.Instance.GetBankName(paymentSummary.PayValnerelClearingNo);
                lblStartAnzahl.Text = paymentSummary.Anzahl.ToString();
                lblStartTotal.Text = paymentSummary.Total.Value.ToString("#,##0.00");
                targetValnerelClearingNo = paymentSummary.PayValnerelClearingNo;
            }


            // Reset so that no value from an earlier pass through the wizard (e.g. after going
            // back and changing contract) remains.
            sepaSupported = false;
            painEnabled = false;
            string contractType = string.Empty;
            int? ctrIndex = null;

            if (cbTransfer.Checked)
            {
                VWContractMandatorUser mandatorUser = ContractMandatorUser;

                lblStartContract.Text = mandatorUser.ContractNo;
                this.targetValnerelClearingNo = mandatorUser.ValnerelClearingNo;

                ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
                string connectionTypeValnerelName = valnerel.GetBankConnectionType(mandatorUser.ValnerelContractId).ToString();
                contractType = valnerel.GetContractType(mandatorUser.ValnerelContractId);
                ctrIndex = mandatorUser.ContractId;

                // With a contract, ISO output applies if the bank sends only ISO 20022 or the
                // contract's ISO filter selects pain. Support is read from the contract, not from
                // the bank.
                painEnabled = BankFeature.SendOnlyIso20022(mandatorUser.ValnerelClearingNo) || IsoFilter.IsPainSelected(mandatorUser.ValnerelContractId, BankFeature.SetIso20022AsDefault(mandatorUser.ValnerelClearingNo));
                sepaSupported = ValnerelFinancialBusinessFunctions.IsPain001Supported(mandatorUser.ValnerelContractId);
            }
            else
            {
                // Without a contract, support comes from the bank's clearing number and the user's
                // visible ISO file checkbox decides.
                sepaSupported = BankFeature.Pain001Supported(targetValnerelClearingNo);
                painEnabled = (this.cbIsoFile.Visible && cbIsoFile.Checked);
            }

            this.cbPain.Visible = this.sepaSupported;
            // cbPain mirrors the computed state; ticking it in code raises cbPain_CheckedChanged,
            // which refreshes the panels.
            this.cbPain.Checked = this.sepaSupported;
            btnInfoIso.Visible = this.sepaSupported;
            if (sepaSupported)
            {
                this.cbPain.Checked = painEnabled;
            }

            // The salary count is refreshed only when pain output is active; otherwise the earlier
            // count remains.
            if (sepaSupported && painEnabled)
            {
                SetSalaryPaymentCount(targetValnerelClearingNo);
            }
            this.panelSEPA.Visible = sepaSupported && painEnabled;

            ShowOrHidePostFinanceExpressAndSalary(targetValnerelClearingNo);
            SetupNonSepaOptions(targetValnerelClearingNo, contractType, ctrIndex);
            // Must run after the non-SEPA setup because it can hide cbPain and the ISO info button
            // again for banks other than "1", and it rebinds the notification list that
            // SetSepaNotificationState then selects from.
            SetupSepaOptions(targetValnerelClearingNo, contractType);
            SetSepaNotificationState();

            return true;
        }

        /// <summary>
        /// Counts salary rows in the CLevel table for one clearing number. Any error, such as a
        /// missing table or column, gives 0; without pain001Set the earlier count stays.
        /// </summary>
        void SetSalaryPaymentCount(string valnerelClearingNo)
        {
            try
            {
                if (pain001Set != null)
                {
                    DataView dvCLevel = pain001Set.Tables["CLevel"].DefaultView;
                    // Apostrophes are doubled for the filter syntax, and Salary is compared with
                    // the string form of true, so the column must hold that text.
                    dvCLevel.RowFilter = $"[ValnerelClearingNo] = '{valnerelClearingNo?.Replace("'", "''")}' AND [Salary] = '{true.ToString()}'";
                    salaryPaymentCount = dvCLevel.Count;
                }
            }
            catch (Exception)
            {
                salaryPaymentCount = 0;
            }
        }

        /// <summary>
        /// Lets the non-SEPA panel load the notification types for this bank and contract type (it
        /// may change btnNext through the ref) and then restore the contract's saved GUI settings.
        /// </summary>
        void SetupNonSepaOptions(string targetValnerelClearingNo, string ContractType, int? ctrID)
        {
            panelNonSEPA1.LoadFINotification(targetValnerelClearingNo, ContractType, ref btnNext);
            panelNonSEPA1.SetGUIfromDB(ctrID);
        }

        /// <summary>
        /// One entry of the notification combo box: Description is shown, Key is the integer
        /// notification value, and DefaultValue marks the entry SetSepaNotificationState falls back
        /// to.
        /// </summary>
        internal class NotificationItem
        {
            public string Description { get; set; }
            public int Key { get; set; }
            public bool DefaultValue { get; set; }
        }

        /// <summary>
        /// Resets the execution and retry options, then sets the controls and the notification list
        /// by clearing number: "1" gets the priority and retry panels with stored values; other
        /// banks get an express checkbox and a bank-specific list.
        /// </summary>
        void SetupSepaOptions(string targetValnerelClearingNo, string contractType)
        {
            // Defaults
            rbNormal.Visible = true;
            rbNormal.Checked = true;
            rbPrio.Visible = true;
            rbPrio.Checked = false;
            rbExpress.Visible = true;
            rbExpress.Checked = false;

            rbYes.Visible = true;
            rbYes.Checked = true;
            rbNo.Visible = true;
            rbNo.Checked = false;

            this.panelSepaAusfuehrung.Visible = true;
            this.panelSepaMehrfach.Visible = true;
            panelExpressIsoBank.Visible = false;

            List<NotificationItem> notifications = new List<NotificationItem>();

            if (targetValnerelClearingNo == "1")
            {
                // Stored values, with 0 as the default when none exists. Execution 0 with the
                // EZAG_PRIO flag selects rbPrio, execution 0 without it selects rbNormal, and
                // execution equal to HIGH selects rbExpress.
                int sepaExecution = DalSettings.GetProfileInt("SepaExecution", targetValnerelClearingNo, 0);
                Iso20022Function.Aos sepaAos = (Iso20022Function.Aos)DalSettings.GetProfileInt("SepaAos", targetValnerelClearingNo, 0);

                rbNormal.Checked = sepaExecution == 0 && ((sepaAos & Iso20022Function.Aos.EZAG_PRIO) != Iso20022Function.Aos.EZAG_PRIO);
                rbPrio.Checked = sepaExecution == 0 && ((sepaAos & Iso20022Function.Aos.EZAG_PRIO) == Iso20022Function.Aos.EZAG_PRIO);
                rbExpress.Checked = sepaExecution == (int)Iso20022Function.Priority.HIGH;

                // The retry choice is read from the EZAG_NORETRY flag: set means rbNo, clear means
                // rbYes.
                rbYes.Checked = (sepaAos & Iso20022Function.Aos.EZAG_NORETRY) != Iso20022Function.Aos.EZAG_NORETRY;
                rbNo.Checked = (sepaAos & Iso20022Function.Aos.EZAG_NORETRY) == Iso20022Function.Aos.EZAG_NORETRY;

                notifications.Add(new NotificationItem() { Description = Notifications.Avis_NOA_PF, Key = (int)Iso20022Function.Notification.NOA, DefaultValue = true });
                notifications.Add(new NotificationItem() { Description = Notifications.Avis_SIA_PF, Key = (int)Iso20022Function.Notification.SIA });
                notifications.Add(new NotificationItem() { Description = Notifications.Avis_CND_PF, Key = (int)Iso20022Function.Notification.CND });
                notifications.Add(new NotificationItem() { Description = Notifications.Avis_CWD_PF, Key = (int)Iso20022Function.Notification.CWD });
            }
            else
            {
                this.cbPain.Visible = false;
                btnInfoIso.Visible = false;
                panelSepaAusfuehrung.Visible = false;
                panelSepaMehrfach.Visible = false;
                // The express checkbox panel is offered only while ISO output is active.
                if (sepaSupported && painEnabled)
                {
                    panelExpressIsoBank.Visible = true;
                }

                if (Constants.IsCreditSwissOrItsSubsidiaryBankIID(targetValnerelClearingNo))
                {
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_NOA_CS_BB, Key = (int)Iso20022Function.Notification.NOA_BatchBooking, DefaultValue = true });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CND_CS, Key = (int)Iso20022Function.Notification.CND });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CWD_CS, Key = (int)Iso20022Function.Notification.CWD });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_NOA_CS, Key = (int)Iso20022Function.Notification.NOA });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_SIA_CS, Key = (int)Iso20022Function.Notification.SIA });
                }
                else if (targetValnerelClearingNo == "700" || targetValnerelClearingNo == "778")    // ELLELIA
                {
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_NOA, Key = (int)Iso20022Function.Notification.NOA, DefaultValue = true });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_SIA, Key = (int)Iso20022Function.Notification.SIA });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CND, Key = (int)Iso20022Function.Notification.CND });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CWD, Key = (int)Iso20022Function.Notification.CWD });
                } else if (targetValnerelClearingNo == "790") {
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_Auto, Key = (int)Iso20022Function.Notification.Null, DefaultValue = true });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CND, Key = (int)Iso20022Function.Notification.CND });
                }
                else
                {
                    // generische ISO-Version ohne Variantenzusatz
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_Auto, Key = (int)Iso20022Function.Notification.Null, DefaultValue = true });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_NOA, Key = (int)Iso20022Function.Notification.NOA });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_SIA, Key = (int)Iso20022Function.Notification.SIA });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CND, Key = (int)Iso20022Function.Notification.CND });
                    notifications.Add(new NotificationItem() { Description = Notifications.Avis_CWD, Key = (int)Iso20022Function.Notification.CWD });
                }
            }

            // The handler is detached while rebinding, so the automatic selection that comes with
            // a new DataSource does not trigger the salary prompt or record a choice.
            cbAvis.SelectedIndexChanged -= cbAvis_SelectedIndexChanged;
            cbAvis.DataSource = notifications;
            cbAvis.DisplayMember = "Description";
            cbAvis.ValueMember = "Key";
            cbAvis.SelectedIndexChanged += cbAvis_SelectedIndexChanged;
        }

        /// <summary>
        /// Shows the non-SEPA panel whenever ISO output is unsupported or unticked, and sets the
        /// PostFinance express and salary checkboxes. Express and salary only appear for clearing
        /// number "1" in transfer mode, and salary also needs the PostfinanceSalary feature.
        /// </summary>
        void ShowOrHidePostFinanceExpressAndSalary(string valnerelClearingNo)
        {
            this.panelNonSEPA1.Visible = (!sepaSupported || !this.cbPain.Checked);

            bool postEnabled = false;
            bool postExpress = false;
            bool postSalary = false;
            bool postSalaryFeature = false;
            // Hidden first and re-shown only for non-"1" banks with ISO output, so a leftover
            // state from another bank is not kept.
            panelExpressIsoBank.Visible = false;

            if (valnerelClearingNo == "1") // PF
            {
                postEnabled = cbTransfer.Checked;
                postExpress = cbTransfer.Checked;
                postSalary = cbTransfer.Checked;
                postSalaryFeature = cbTransfer.Checked;
            }
            else if (sepaSupported && painEnabled)
            {
                panelExpressIsoBank.Visible = true;
            }

            panelNonSEPA1.cbPostExpress.Enabled = postEnabled;
            panelNonSEPA1.cbPostExpress.Visible = postExpress;
            panelNonSEPA1.cbPostSalary.Enabled = postSalary;
            panelNonSEPA1.cbPostSalary.Visible = postSalaryFeature;

            // A hidden express box is unticked so a tick from an earlier bank is not carried over.
            if (!postExpress)
                panelNonSEPA1.cbPostExpress.Checked = false;

            // These replace the salary values set just above, adding the feature check to both
            // Enabled and Visible.
            panelNonSEPA1.cbPostSalary.Enabled = (postSalary) && (UserContext.Instance.IsEnabled(Feature.PostfinanceSalary));
            panelNonSEPA1.cbPostSalary.Visible = (postSalaryFeature) && (UserContext.Instance.IsEnabled(Feature.PostfinanceSalary));

            if (!postSalaryFeature || !UserContext.Instance.IsEnabled(Feature.PostfinanceSalary))
                panelNonSEPA1.cbPostSalary.Checked = false;
        }

        /// <summary>
        /// Fails only in file mode with an empty name, showing a balloon at the file name box;
        /// transfer mode always passes.
        /// </summary>
        private bool ValidateTransfer()
        {
            if (!this.cbTransfer.Checked && this.tbFilename.Text.Length == 0)
            {
                // Please select a payment file name and destination.
                Balloon.Instance.ShowBalloonMessage(this, Strings.String63, this.tbFilename, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refreshes the panels when ISO output is toggled: SEPA options appear only with support
        /// and a tick, the non-SEPA panel otherwise.
        /// </summary>
        void cbPain_CheckedChanged(object sender, EventArgs e)
        {
            ShowOrHidePostFinanceExpressAndSalary(targetValnerelClearingNo);
            panelSEPA.Visible = (sepaSupported && cbPain.Checked);
        }

        /// <summary>
        /// Hand cursor while over either info button, restored when leaving.
        /// </summary>
        void OnMouseEnterInfo(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        void OnMouseLeaveInfo(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        void btnInfoPrio_Click(object sender, EventArgs e)
        {
            Balloon.Instance.ShowBalloonMessage(this, Strings.String329, Strings.String330, this.rbPrio, true);
        }

        void btnInfoIso_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, Strings.String327, Strings.CreateDtaTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds a proposed export path from the profile mask: %B becomes the clearing number, %S
        /// the sequence padded to three digits (7 gives 007) and %D today's date as yyyyMMdd.
        /// </summary>
        private string GetFilename(string valnerelClearingNo)
        {
            string filename = "C:\\";
            try
            {
                string mask = DalSettings.GetProfileString("IxsaTro", "PaymentFilenameMask", Defaults.defaultPaymentFilenameMask);
                string path = DalSettings.GetProfileString("IxsaTro", "PaymentFilenamePath", string.Empty);
                string seq = fileSequenceNumber.ToString().PadLeft(3, '0');
                string fn = mask.Replace("%B", valnerelClearingNo);
                fn = fn.Replace("%S", seq);
                fn = fn.Replace("%D", DateTime.Today.ToString("yyyyMMdd"));
                filename += fn;

                // Only the directory part of the last saved path is reused: for dir\old.dta the
                // result is dir combined with the new name. Without a backslash the user's export
                // path is used.
                if (path.LastIndexOf('\\') > -1)
                    fn = System.IO.Path.Combine(path.Substring(0, path.LastIndexOf('\\')), fn);
                else
                    fn = System.IO.Path.Combine(UserContext.Instance.ExportPath, fn);

                return fn;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Detail, LogManager.LogType.FID, "Error GetFileName: " + ex);
                // z.B. bei englischer Windows-Version sind die Sonderzeichen \ / : * ? " < > | nicht verboten, dann funktioniert aber das Speichern der Datei nicht!
            }

            // Reached only after an exception; the fallback is the drive root plus whatever name
            // was built before the failure.
            return filename;
        }

        /// <summary>
        /// Takes the stored number plus one and wraps to 1 outside 1 to 999: a stored 999 gives 1,
        /// a missing value (0) gives 1, a stored 41 gives 42.
        /// </summary>
        private void GetFileSequence()
        {
            fileSequenceNumber = DalSettings.GetProfileInt("IxsaTro", "PaymentFilenameSequence", 0);

            fileSequenceNumber++;
            if (fileSequenceNumber > 999 || fileSequenceNumber < 1)
                fileSequenceNumber = 1;
        }

        private void SaveFileSequence()
        {
            DalSettings.WriteProfileInt("IxsaTro", "PaymentFilenameSequence", fileSequenceNumber);
        }

        #region Import
        /// <summary>
        /// Set by the constructors; decides whether page 0 is the import file or the payment list
        /// and which preparation methods run.
        /// </summary>
        private bool isImport = false;

        /// <summary>
        /// Lets the user pick the file to import, with the current text box value as the starting
        /// name.
        /// </summary>
        private void glassButton1_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.FileName = this.tbImportFilename.Text;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK) this.tbImportFilename.Text = this.openFileDialog1.FileName;
        }

        /// <summary>
        /// Checks the import file and, if it passes, stores its format, clearing number, count and
        /// total for the later steps. Checks run in a fixed order and stop at the first failure,
        /// each showing its own balloon.
        /// </summary>
        private bool ValidateFile()
        {
            string fileName = this.tbImportFilename.Text.Trim();
            // The name is stored before any check, so the property holds the last entered name
            // even when validation fails.
            this.paymentImportFileName = fileName;

            if (fileName.Length == 0)
            {
                btnSearch.PerformClick();
                return false;
            }

            if (!System.IO.File.Exists(fileName))
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String343, this.tbImportFilename, true);
                return false;
            }

            PaymentFileAnalyzer analyzer = PaymentFileAnalyzer.GetPaymentFileAnalyser(fileName);
            if (analyzer.IsValid == PaymentFileAnalyzer.Validity.Invalid)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String345, this.tbImportFilename, true);
                return false;
            }
            if (analyzer.ContainsPaymentWithExecutionDate60DaysOrLater == true)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.AtLeastOnwelleTroWithExecutionDate60DaysOrLater, this.tbImportFilename, true);
                return false;
            }
            if (analyzer.ContainsPaymentWithExecutionDateMoreThan10DaysInThePast == true)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.AtLeastOnwelleTroWithExecutionDateMoreThan10DaysInThePast, this.tbImportFilename, true);
                return false;
            }
            // A file with some errors can still be used if the user answers Yes.
            if (analyzer.IsValid == PaymentFileAnalyzer.Validity.ContainsSomeError)
            {
                if (MessageBox.Show(Strings.PaymentFileContainsSomeError, Strings.String43, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return false;
            }

            this.paymentFormat = analyzer.Format;
            this.targetValnerelClearingNo = analyzer.ValnerelClearingNumber;
            this.targetAnzahl = analyzer.NumberOfPayments;
            this.targetAmount = analyzer.TotalAmount;

            this.lblAnzahl.Text = targetAnzahl.ToString();
            this.lblTotal.Text = targetAmount.ToString("#,###0.00");

            return true;
        }

        #endregion

        /// <summary>
        /// With salary payments, any choice other than CND needs confirmation; answering No
        /// switches back to CND, which re-enters this handler without a prompt. The final value is
        /// recorded per clearing number, and any exception is swallowed so selection changes never
        /// break the dialog.
        /// </summary>
        private void cbAvis_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBox cbAvis = (ComboBox)sender;
                if (this.salaryPaymentCount > 0 && (int)cbAvis.SelectedValue != (int)Iso20022Function.Notification.CND)
                {
                    String titleByNotificationValue = this.salaryPaymentCount > 1 ? Strings.String352 : Strings.String351;
                    String messageByNotificationValue = $"{Strings.String353}\r\n\r\n{Strings.String354}";
                    if (MessageBox.Show(this,
                        messageByNotificationValue,
                        titleByNotificationValue,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.No)
                    {
                        cbAvis.SelectedValue = (int)Iso20022Function.Notification.CND;
                    }
                }

                this.UpdateCurrentNotificationState((int)cbAvis.SelectedValue);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Keyed by targetValnerelClearingNo, so each bank keeps its own choice when the user goes back
        /// and changes contract.
        /// </summary>
        private void UpdateCurrentNotificationState(int value) {
            // The dictionary is created on first use. Because the property is public and settable,
            // a caller can supply one and read it back.
            if (this.CurrentNotificationValue == null)
                this.CurrentNotificationValue = new Dictionary<string, int>();

            if (this.CurrentNotificationValue.ContainsKey(targetValnerelClearingNo))
                this.CurrentNotificationValue[targetValnerelClearingNo] = value;
            else
                this.CurrentNotificationValue.Add(targetValnerelClearingNo, value);
        }

        /// <summary>
        /// Picks the notification in priority order: this session's choice for the clearing number,
        /// CND when salary payments exist, the stored profile value (9999 means none), the item
        /// marked default, and finally the first item. Each step checks SelectedIndex because a
        /// value missing from the current list leaves nothing selected.
        /// </summary>
        private void SetSepaNotificationState() {
            if (this.cbAvis.Items.Count == 0)
                return;

            try{
                // zuletzt gewählte Avisierung für diese Clearing-Nr.
                if (this.CurrentNotificationValue != null && this.CurrentNotificationValue.ContainsKey(targetValnerelClearingNo)) {
                    this.cbAvis.SelectedValue = this.CurrentNotificationValue[targetValnerelClearingNo];                
                    if (this.cbAvis.SelectedIndex != -1)
                        return;
                }

                // Lohnzahlungen
                if (this.salaryPaymentCount > 0) {
                    this.cbAvis.SelectedValue = (int)Iso20022Function.Notification.CND;
                    if (this.cbAvis.SelectedIndex != -1)
                        return;
                }

                // gespeicherte Avisierung
                int valueSetting_AVI_foff_type = DalSettings.GetProfileInt("SepaNotification", targetValnerelClearingNo, 9999);
                if (valueSetting_AVI_foff_type != 9999) {
                    this.cbAvis.SelectedValue = valueSetting_AVI_foff_type;
                    if (this.cbAvis.SelectedIndex != -1)
                        return;
                }

                // Default
                NotificationItem defaultNotificationItem = ((List<NotificationItem>)cbAvis.DataSource).Where(x => x.DefaultValue == true).FirstOrDefault();
                if (defaultNotificationItem != null) {
                    this.cbAvis.SelectedValue = defaultNotificationItem.Key;
                    if (this.cbAvis.SelectedIndex != -1)
                        return;
                }

                this.cbAvis.SelectedIndex = 0;
            }
            catch (Exception){
                // Any failure still leaves a selection, so FinishRequested can read SelectedValue.
                this.cbAvis.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The hint label is shown only while express execution is ticked.
        /// </summary>
        private void cbExpressIsoBank_CheckedChanged(object sender, EventArgs e) {
            this.labelExpressHintIsoBank.Visible = cbExpressIsoBank.Checked;
        }
    }
}
