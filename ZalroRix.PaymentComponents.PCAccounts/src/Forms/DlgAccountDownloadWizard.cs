/*
 * Runs a wizard in which the user picks one or more bank contracts for a given transfer or import
 * command, and the caller reads the choice back through the public properties once the dialog
 * closes. Init stores the work command and feature list. On Load the title and tooltips are set
 * for that command and PrepareStepContract fills the contract list, filtering by supported
 * function, allowed contract, enabled clearing numbers and some command-specific rules.
 * NextPageRequested moves from the contract page to the start page, where PrepareStepStart builds
 * the summary, or lets an admin create a new contract and then reloads the list. FinishRequested
 * copies the first selected contract into fields and writes profile settings; for ESR downloads it
 * may change the PrintProtocol setting for a while, and the caller undoes that change with
 * RevertPrintProtocol.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using FinancialBusinessFunctions = ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
	/// <summary>
	/// Account import/download wizard dialog
	/// </summary>
	public class DlgAccountDownloadWizard : ZalroRix.Shared.GUI.Forms.DlgParent
	{
		#region — Parameters/properties —

		/// <summary>
		/// Selected contracts
		/// </summary>
		public List<AccountDialogSelectedContract> AccountDialogSelectedContracts
		{
			// Builds a new list from the current multi-selection of lbContracts on every read. A
			// null ContractId becomes 0, and ContractNumber is always left empty.
			get
			{
				List<AccountDialogSelectedContract> returnValue = new List<AccountDialogSelectedContract>();

				foreach (VWContractMandatorUser selectedContract in this.lbContracts.SelectedItems)
				{
					AccountDialogSelectedContract account = new AccountDialogSelectedContract()
					{
						ContractId = selectedContract.ContractId ?? 0,
						ContractNumber = string.Empty,
						ValnerelClearingNo = selectedContract.ValnerelClearingNo,
						ValnerelContractId = selectedContract.ValnerelContractId
					};

					returnValue.Add(account);
				}

				return returnValue;
			}
		}

		/// <summary>
		/// If true closing valnerel connection after loading.
		/// </summary>
		public bool CloseSession
		{
			// Defaults to true and is set only in FinishRequested, from cbCloseSession.
			get { return this.closeSession; }
		}

		public bool ShowCloseSession
		{
			set { this.showCloseSession = value; }
		}

		/// <summary>
		/// If true saving valnerel contract with a new created small credential.
		/// </summary>
		public bool SaveContract
		{
			// True only when the finished selection is the placeholder entry (ContractId 0) and
			// cbSaveContract is checked.
			get { return this.saveContract; }
		}

		/// <summary>
		/// The contract Id
		/// </summary>
		public int ContractId
		{
			// Stays 0 until FinishRequested, which takes it from the first selected contract.
			get { return this.contractId; }
		}

		/// <summary>
		/// The Valnerel contract Id
		/// </summary>
		public string ValnerelContractId
		{
			get { return this.valnerelContractId; }
		}

		/// <summary>
		/// The Valnerel clearing no
		/// </summary>
		public string ValnerelClearingNo
		{
			// Also works as an input: PrepareStepContract uses it to filter the contract query, so
			// it must be set before the dialog loads for that to take effect.
			get { return this.valnerelClearingNo; }
			set { this.valnerelClearingNo = value; }
		}


		/// <summary>
		/// The Contract number
		/// </summary>
		public string ContractNumber
		{
			get { return this.contractNumber; }
		}

		/// <summary>
		/// The techbank name
		/// </summary>
		public string TechbankName
		{
			get { return this.techbankName; }
			set { this.techbankName = value; }
		}

		/// <summary>
		/// If true printing protocol for LSV payments.
		/// </summary>
		public bool PrintProtocol
		{
			// For IBankDownloadESR, FinishRequested overwrites this value with the state of
			// chbProtocol.
			get { return this.printProtocol; }
			set { this.printProtocol = value; }
		}

		public bool ShowPrintProtocol
		{
			// Must be set before Load. When false, Load unchecks, disables and hides chbProtocol.
			set { this.showPrintProtocol = value; }
		}

		private string contractNumber = string.Empty;
		private int contractId = 0;
		private string valnerelClearingNo;
		private string valnerelContractId = null;
		private bool closeSession = true;
		private string techbankName = string.Empty;
		private bool saveContract = false;
		private bool printProtocol = true;
		private bool showPrintProtocol = true;
		private bool showCloseSession = true;
		/// <summary>
		/// Only an initial value; Init always overwrites it with the constructor argument.
		/// </summary>
		private FinancialBusinessFunctions.WorkCommand workCommand = FinancialBusinessFunctions.WorkCommand.IBankDownloadMT940;
		/// <summary>
		/// A value of -1 means FinishRequested has not overridden the PrintProtocol setting, so
		/// RevertPrintProtocol writes nothing.
		/// </summary>
		private int originalPrintProtocolVal = -1;
		#endregion

		#region — Constructors —

		/// <summary>
		/// Constructor
		/// </summary>
		public DlgAccountDownloadWizard(FinancialBusinessFunctions.WorkCommand workCommand, Feature feature)
		{
			// Wraps the single feature in a list so that both constructors share Init.
			List<Feature> listFeature = new List<Feature>();
			listFeature.Add(feature);
			this.Init(workCommand, listFeature);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DlgAccountDownloadWizard(FinancialBusinessFunctions.WorkCommand workCommand, List<Feature> listFeature)
		{
			this.Init(workCommand, listFeature);
		}

		/// <summary>
		/// Instanciate the necessary ressources
		/// </summary>
		private void Init(FinancialBusinessFunctions.WorkCommand workCommand, List<Feature> listFeature)
		{
			// Both fields are stored before the form is built, because Load and
			// GetEnabledClearingNo read them later.
			this.workCommand = workCommand;
			this.listFeature = listFeature;
			InitializeComponent();

			// Must come after InitializeComponent, because the labels and buttons passed here are
			// created there.
			this.wpDownload.InitWizard(this.lblTitle, this.lblSubTitle, this.btnBack, this.btnNext);
			LogManager.Instance.ResetHistory();
		}

		#endregion

		#region — Event handler —

		private void DlgAccountDownloadWizard_Load(object sender, System.EventArgs e)
		{
			this.Icon = System.Drawing.Icon.FromHandle(Images.page_white_get.GetHicon());

			// Only IBankDownloadESR leaves chbProtocol visible. A command not listed here keeps
			// the designer's title and tooltips.
			switch (this.workCommand)
			{
				case FinancialBusinessFunctions.WorkCommand.IBankDownloadMT940:
					this.Text = Strings.DownloadMT940;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.DownloadMT940ToolTipBank;
					this.tpContracts.ToolTipText = Strings.DownloadMT940ToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.DownloadMT940ToolTipStart;
					break;

				case FinancialBusinessFunctions.WorkCommand.ImportMT940:
					this.Text = Strings.ImportMT940;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.ImportMT940ToolTipBank;
					this.tpContracts.ToolTipText = Strings.ImportMT940ToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.ImportMT940ToolTipStart;

					// Only the import command renames the start page tab.
					this.tpStartTransfer.Text = Strings.StartImport;
					break;

				case FinancialBusinessFunctions.WorkCommand.IBankDownloadESR:
					this.Text = Strings.DownloadEsr;

					this.tpFinancialInstitutes.ToolTipText = Strings.DownloadEsrToolTipBank;
					this.tpContracts.ToolTipText = Strings.DownloadEsrToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.DownloadEsrToolTipStart;
					break;

				case FinancialBusinessFunctions.WorkCommand.IBankDownloadEDocuments:
					this.Text = Strings.DownloadEDocuments;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.DownloadEDocumentsToolTipBank;
					this.tpContracts.ToolTipText = Strings.DownloadEDocumentsToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.DownloadEDocumentsToolTipStart;
					break;

				case FinancialBusinessFunctions.WorkCommand.DTA700LsvProtocol:
					this.Text = Strings.DownloadDTAProtocol;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.DownloadDTAProtocolToolTipBank;
					this.tpContracts.ToolTipText = Strings.DownloadDTAProtocolToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.DownloadDTAProtocolToolTipStart;
					break;

				case FinancialBusinessFunctions.WorkCommand.UpEBillDownloadEBill:
					this.Text = Strings.DownloadEBill;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.DownloadEBillToolTipBank;
					this.tpContracts.ToolTipText = Strings.DownloadEBillToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.DownloadEBillToolTipStart;
					break;

				case FinancialBusinessFunctions.WorkCommand.UpLsvFile:
					this.Text = Strings.UploadLsv;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.UploadLsvToolTipBank;
					this.tpContracts.ToolTipText = Strings.UploadLsvToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.UploadLsvToolTipStart;
					break;

				case FinancialBusinessFunctions.WorkCommand.IBankDownloadLsvFeedback:
					this.Text = Strings.DownloadLsvFeedback;
					this.chbProtocol.Visible = false;

					this.tpFinancialInstitutes.ToolTipText = Strings.DownloadLsvFeedbackToolTipBank;
					this.tpContracts.ToolTipText = Strings.DownloadLsvFeedbackToolTipContract;
					this.tpStartTransfer.ToolTipText = Strings.DownloadLsvFeedbackToolTipStart;
					break;
			}

			// Forces showCloseSession to false, so the branch below runs: cbCloseSession is
			// hidden, disabled and checked. PrepareStepStart later reads this same field.
			this.showCloseSession = false;
			if (!this.showCloseSession)
			{
				this.ShowCheckboxCloseSession(this.showCloseSession);
			}

			// A stored value above 0 means checked. When no value is stored, the default of 1
			// checks the box.
			this.chbProtocol.Checked = Settings.GetProfileInt("CCAccounts", "PrintProtocol", 1) > 0;
			if (!this.showPrintProtocol)
			{
				this.chbProtocol.Checked = false;
				this.chbProtocol.Enabled = false;
				this.chbProtocol.Visible = false;
			}

			using (new ShowWaitCursor(this))
			{
				// A null argument means there is no newly created contract to preselect.
				this.PrepareStepContract(null);
			}

			if (this.lbFinancialInstitutes.Items.Count > 0)
			{
				this.lbFinancialInstitutes.SelectedIndex = 0;
			}

			if (this.lbContracts.Items.Count > 1)
			{
				this.wpDownload.CurrentPageIndex = 0;
			}
			else
			{
				this.wpDownload.CurrentPageIndex = 0;
			}
		}

		/// <summary>
		/// originalPrintProtocolVal stays -1 on this path, so RevertPrintProtocol has nothing to
		/// restore.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on the contract list acts like pressing Next.
			this.btnNext.PerformClick();
		}

		private void listBox2_DoubleClick(object sender, System.EventArgs e)
		{
			this.btnNext.PerformClick();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The link on the start page acts like pressing Back.
			this.btnBack.PerformClick();
		}

		/// <summary>
		/// Page 2 is the start page and gets the String62 caption on the Next button; every other
		/// page gets String57.
		/// </summary>
		private void wizardPages1_BeforeShowPage(int pageIndex)
		{
			switch (pageIndex)
			{
				case 2:
					this.btnNext.Text = Strings.String62;
					break;

				default:
					this.btnNext.Text = Strings.String57;
					break;
			}
		}

		/// <summary>
		/// Returns the page to show after Back is pressed. From page 2 an existing contract
		/// (ContractId &gt; 0) jumps straight to page 0, skipping page 1; the placeholder entry, or
		/// a null ContractId, goes to page 1. Index 0 stays 0.
		/// </summary>
		private int wizardPages1_PreviousPageRequested(int pageIndex)
		{
			if (pageIndex > 0)
			{
				switch (pageIndex)
				{
					case 2:
						// Assumes a contract is selected; SelectedItem returns the first selected
						// entry.
						if (((VWContractMandatorUser)this.lbContracts.SelectedItem).ContractId > 0)
						{
							pageIndex = 0;
						}
						else
						{
							pageIndex--;
						}
						break;

					default:
						pageIndex--;
						break;
				}
			}
			else
			{
				pageIndex = 0;
			}

			return pageIndex;
		}

		/// <summary>
		/// Returns the page to show after Next is pressed. If the index is left unchanged, the
		/// wizard stays on the current page.
		/// </summary>
		private int wizardPages1_NextPageRequested(int pageIndex)
		{
			switch (pageIndex)
			{
				#region case 0

				case 0:
					#region --- pre-check contracts ---

					// With no selection the index stays unchanged, so the user remains on page 0.
					VWContractMandatorUser selectedContract = (VWContractMandatorUser)this.lbContracts.SelectedItem;
					if (selectedContract != null)
					{
						if (selectedContract.ContractId > 0)
						{
							pageIndex++;
							// Falls into case 1, which adds one more and builds the start page. An
							// existing contract therefore goes from 0 to 2 and skips the
							// institutes page.
							goto case 1;
						}
						else if (UserContext.Instance.UserIsAdmin)
						{
							// Reached only for the placeholder entry (ContractId 0 or null) when
							// the user is an admin; non-admins stay on page 0.
							ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
							using (new DisableApplicationWaitCursor())
							{
								// The form is disabled while AddContract runs with this window's
								// handle, and enabled again right after it returns.
								this.Enabled = false;

								string contractId;
								string techbankNo;
								string url;
								string clearingNo;
                                string valnerelBankClearing;
								string bc;

								// admin user, check if new contract has to be created
								bool isContractCreated = (valnerel.AddContract(this.Handle, out contractId, out techbankNo, out url, out clearingNo, out valnerelBankClearing, out bc));

								this.Enabled = true;

								// If no contract was created, pageIndex stays 0.
								if (isContractCreated)
								{
									// A contract is saved and the list reloaded only if
									// AddContract returned a contract id or a url. The reload
									// selects the new entry by its valnerelBankClearing value.
									if (!string.IsNullOrEmpty(contractId) || !string.IsNullOrEmpty(url))
									{
										using (new ShowWaitCursor(this))
										{
											// Builds the FunctionNotSupported text with the
											// command name, for AutoSaveContract to use.
											string notSupported = string.Format(Strings.FunctionNotSupported, this.GetWorkCommandText());
                                            GuiUtilities.AutoSaveContract(this.ParentForm, contractId, valnerelBankClearing, techbankNo, techbankNo, this.workCommand, notSupported);

											// Shows the ContractNotSupported warning when
											// IsContractAllowed rejects the ValnerelContractId of
											// the entry that was selected before the reload.
											if (!valnerel.IsContractAllowed(selectedContract.ValnerelContractId))
											{
												string message = string.Format(Strings.ContractNotSupported);
												// Suspends the wait cursor so that the message box
												// shows a normal pointer.
												using (new DisableWaitCursor(this))
												{
													System.Windows.Forms.MessageBox.Show(message, Strings.NewContract, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
												}
											}

											// pageIndex stays 0, so the user lands on the reloaded
											// list with the new entry preselected.
											this.PrepareStepContract(valnerelBankClearing);
										}
									}
								}
							}
						}
					}
					#endregion

					break;

				#endregion

				#region case 1

				case 1:
					pageIndex++;
					// Reached from the institutes page or through the goto above; it fills
					// lvStartData from the current selection.
					this.PrepareStepStart();
					break;

				#endregion

				#region case 2

				case 2:
					// Returns 3, one past the start page.
					pageIndex++;
					break;

				#endregion
			}

			return pageIndex;
		}

		/// <summary>
		/// Okay button pressed, return DialogResult.OK
		/// </summary>
		private void wizardPages1_FinishRequested()
		{
			// The first selected entry is used, and its ContractId must have a value for the int
			// cast to succeed.
			VWContractMandatorUser contract = (VWContractMandatorUser)this.lbContracts.SelectedItem;
			this.contractId = (int)contract.ContractId;
			this.valnerelContractId = contract.ValnerelContractId;
			this.valnerelClearingNo = contract.ValnerelClearingNo;
			this.closeSession = this.cbCloseSession.Checked;
			// Only the placeholder entry, whose ContractId is 0, can request saving a contract.
			this.saveContract = (contractId == 0 && this.cbSaveContract.Checked);

			// Stores the checkbox state in the global DataTransfer profile, separate from the
			// closeSession field.
			GlobalSettings.WriteProfileBool("DataTransfer", "CloseSession", this.cbCloseSession.Checked);

			if (this.workCommand == FinancialBusinessFunctions.WorkCommand.IBankDownloadESR)
			{
				// The protocol choice is applied only to ESR downloads.
				this.printProtocol = this.chbProtocol.Checked;

				// temporary override value in Registry based on selection from user, must be reverted after download if needed 
				int oldValue = Settings.GetProfileInt("CCAccounts", "PrintProtocol", 1);
				originalPrintProtocolVal = oldValue;

				// For example, if the stored value is 0 and the box is checked, 1 is written and
				// the old value 0 is kept in originalPrintProtocolVal. If the stored value is 1
				// and the box is unchecked, 0 is written. In every other case the setting is left
				// alone.
				if (this.printProtocol && oldValue == 0)
				{
					Settings.WriteProfileInt("CCAccounts", "PrintProtocol", 1);
				}
				else if (this.printProtocol == false && oldValue > 0)
				{
					Settings.WriteProfileInt("CCAccounts", "PrintProtocol", 0);
				}
			}

			this.DialogResult = DialogResult.OK;

			// For contract ids 12 and 34 this produces "|12||34|", which PrepareStepContract later
			// searches for "|id|" markers.
			var selected = string.Empty;
			foreach (ZalroRix.Shared.DAL.DalUserData.VWContractMandatorUser item in this.lbContracts.SelectedItems)
				selected += "|" + item.ContractId + "|";

			Settings.WriteProfileString("CCAccounts", "SelectedDownloadAccounts", selected);

			this.Close();
		}

		/// <summary>
		/// Restores the print protocol setting that was overridden when the wizard finished
		/// </summary>
		public void RevertPrintProtocol()
		{
			// Has an effect only after an ESR finish; calling it again writes the same saved value
			// again.
			if (originalPrintProtocolVal > -1)
			{
				Settings.WriteProfileInt("CCAccounts", "PrintProtocol", originalPrintProtocolVal);
			}
		}

		private void wizardPages1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Moves focus to the main control of the page now shown.
			switch (this.wpDownload.CurrentPageIndex)
			{
				case 0:
					this.lbContracts.Select();
					break;

				case 1:
					this.lbFinancialInstitutes.Select();
					break;

				case 2:
					this.btnNext.Select();
					break;
			}
		}

		/// <summary>
		/// Check Raiffeisen
		/// </summary>
		/// <param name="enabledClearingNo"></param>
		/// <param name="valnerelBC"></param>
		/// <returns></returns>
		public bool IsRaiffeisenIncluded(IList<string> enabledClearingNo, string valnerelBC)
		{
			// Returns true only when the list contains "RAIFF" and valnerelBC parses to an int
			// from 80000 up to 81999. For example "81234" gives true, while "82000" gives false.
			// Text that does not parse leaves bc at 0 and gives false. The list must not be null;
			// the caller in PrepareStepContract checks for null first.
			if (enabledClearingNo.Contains("RAIFF"))
			{
				int bc;
				int.TryParse(valnerelBC, out bc);

				if (bc >= 80000 && bc < 82000)
				{
					return true;
				}

				return false;
			}

			return false;
		}
        #endregion

        #region — Implementation —

        /// <summary>
        /// select the contract that has been created as last
        ///  newCreatedValnerelContractId
        /// </summary>
        /// <param name="newCreatedValnerelContractId"></param>
        private int PrepareStepContract(string newCreatedValnerelContractId)
		{
			// Rebuilds the contract list from scratch and returns the number of items in it.
			this.lbContracts.Items.Clear();
			// Stays -1 unless a loaded contract matches the key passed in.
			int index = -1;

			// read available contracts and check if selected function is supported for contract
			ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();

			string valnerelClearingNo = this.valnerelClearingNo;
			// When the stored clearing number maps to head-office value "80000", the query is not
			// narrowed by clearing. Instead, the loop below keeps only contracts whose own
			// head-office value is also "80000".
			bool isHauptsitz = !string.IsNullOrWhiteSpace(this.valnerelClearingNo) && ZalroRix.Shared.Core.BankClearing.Instance.GetHauptsitzClearingNo(this.valnerelClearingNo) == "80000";
			if(isHauptsitz)
			{
				valnerelClearingNo = null;
			}

			VWContractMandatorUserCollection contracts = valnerel.GetVWContractMandatorUserCollection(UserContext.Instance.UserId, UserContext.Instance.CurrentMandatorId, valnerelClearingNo);
			// A null result means no clearing filter is applied in the check below.
			IList<string> enabledClearingNo = this.GetEnabledClearingNo();

			foreach (VWContractMandatorUser contract in contracts)
			{
				// A contract is listed only if its bank supports the current work command and the
				// contract is allowed.
				if (valnerel.IsFunctionSupported(contract.ValnerelContractId, this.workCommand) && valnerel.IsContractAllowed(contract.ValnerelContractId))
				{
					if (isHauptsitz && ZalroRix.Shared.Core.BankClearing.Instance.GetHauptsitzClearingNo(contract.ValnerelClearingNo) != "80000")
					{
						continue;
					}

					// A contract passes if there is no filter, if its clearing number is enabled,
					// or if IsRaiffeisenIncluded accepts it.
					if (enabledClearingNo == null || enabledClearingNo.Contains(contract.ValnerelClearingNo) || this.IsRaiffeisenIncluded(enabledClearingNo, contract.ValnerelClearingNo))
					{
                        if (valnerel.IsContractAllowed(this.valnerelClearingNo))
                        {
                            // Bei Lsv und Lsv-Feedback ist Credit Suisse nur per S.W.I.F.T. verfuegbar
                            if (this.workCommand == FinancialBusinessFunctions.WorkCommand.UpLsvFile
                                || this.workCommand == FinancialBusinessFunctions.WorkCommand.DTA702LsvFeedback
                                || this.workCommand == FinancialBusinessFunctions.WorkCommand.IBankDownloadLsvFeedback)
                            {
                                // For these three LSV commands, "230" contracts are kept only with
                                // a BriritorKeyDirect connection, and "700" contracts are dropped
                                // for IBankDownloadLsvFeedback.
                                if (contract.ValnerelClearingNo == "230")
                                {
                                    // Credit Suisse, muss IBankHTTPS im config file haben
                                    if (valnerel.GetBankConnectionType(contract.ValnerelContractId) != FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions.BankConnectionType.BriritorKeyDirect)
                                    {
                                        continue;
                                    }
                                }
                                else if (contract.ValnerelClearingNo == "700" && this.workCommand == FinancialBusinessFunctions.WorkCommand.IBankDownloadLsvFeedback)
                                {
                                    continue;
                                }
                            }

                            // Items.Add returns the new item's position, which is kept for
                            // preselection.
                            int i = this.lbContracts.Items.Add(contract);

                            // The key is compared with each contract's ValnerelContractId.
                            if (newCreatedValnerelContractId != null && newCreatedValnerelContractId == contract.ValnerelContractId)
                            {
                                index = i;
                            }
                        }
					}
				}
			}

			// Admins always get a trailing placeholder entry (ContractId 0, label String2), which
			// lbContracts_Click keeps from being selected together with other entries. Non-admins
			// get a String168 placeholder only when no contract passed the filters.
			if (UserContext.Instance.UserIsAdmin)
			{
				VWContractMandatorUser newContract = new VWContractMandatorUser();
				newContract.ContractId = 0;
				newContract.ContractNo = Strings.String2;
				newContract.BankConnectionTypeName = string.Empty;

				this.lbContracts.Items.Add(newContract);
			}
			else if (this.lbContracts.Items.Count == 0)
			{
				VWContractMandatorUser newContract = new VWContractMandatorUser();
				newContract.ContractId = 0;
				newContract.ContractNo = Strings.String168;
				newContract.BankConnectionTypeName = string.Empty;

				this.lbContracts.Items.Add(newContract);
			}

			if (this.lbContracts.Items.Count > 0)
			{
				// Restores the selection saved by FinishRequested. An empty value selects the
				// first item. Otherwise each item whose "|id|" appears is added to the selection;
				// for example "|12||0|" selects contract 12 and the placeholder. Every item's
				// ContractId must have a value here.
				var value = Settings.GetProfileString("CCAccounts", "SelectedDownloadAccounts", string.Empty);
				if (value == string.Empty)
					this.lbContracts.SelectedIndex = 0;
				else
				{
					for (var i = 0; i < this.lbContracts.Items.Count; i++)
					{
						var itemValue = (this.lbContracts.Items[i] as VWContractMandatorUser).ContractId.Value.ToString();
						if (value.Contains("|" + itemValue + "|"))
							this.lbContracts.SelectedIndices.Add(i);
					}
				}
			}

			// select item with given filter if necessary
			if (index != -1)
			{
				// The newly created contract is selected in addition to, or instead of, the
				// restored selection.
				this.lbContracts.SelectedIndex = index;
			}

			return this.lbContracts.Items.Count;
		}

		/// <summary>
		/// Merges the enabled clearing lists of all features. For example, feature A gives 1,2 and
		/// feature B gives 2,3, so the result is 1,2,3. If any feature returns null or an empty
		/// list, the merge is dropped and the user's general list from GetEnabledClearingNr() is
		/// returned.
		/// </summary>
		private IList<string> GetEnabledClearingNo()
		{
			// The product category might be set for more than one command
			if (this.listFeature != null)
			{
				// Product category must be checked for all work commands
				bool bFindClearingCommon = true;
				// Holds the first feature's list, and later features' entries are added to it.
				IList<string> listClearingNrCommon = null;

				// Find the common clearing no
				foreach (Feature feature in this.listFeature)
				{
					IList<string> listClearingNr = UserContext.Instance.GetEnabledClearingNr(feature, null);
					if (listClearingNr == null || listClearingNr.Count == 0)
					{
						bFindClearingCommon = false;
						break;
					}
					else
					{
						if (bFindClearingCommon)
						{
							if (listClearingNrCommon == null)
							{
								listClearingNrCommon = listClearingNr;
							}
							else
							{
								foreach (string clearingNr in listClearingNr)
								{
									if (!listClearingNrCommon.Contains(clearingNr))
									{
										listClearingNrCommon.Add(clearingNr);
									}
								}
							}
						}
					}
				}
				if (bFindClearingCommon && listClearingNrCommon != null && listClearingNrCommon.Count > 0)
				{
					return listClearingNrCommon;
				}
			}
			return UserContext.Instance.GetEnabledClearingNr();
		}

		private void PrepareStepStart()
		{
			// Lists each selected contract as its Description plus its ContractNo.
			this.lvStartData.Items.Clear();

			foreach (VWContractMandatorUser contract in this.lbContracts.SelectedItems)
			{
				this.lvStartData.Items.Add(contract.Description).SubItems.Add(contract.ContractNo);
			}

			// The link text and the checkboxes follow only the first selected entry.
			VWContractMandatorUser selectedContract = (VWContractMandatorUser)this.lbContracts.SelectedItem;
			if (selectedContract.ContractId == 0)
			{
				// Placeholder entry: the back link gets the String52 text.
				this.linkLabel1.Text = Strings.String52;
			}
			else
			{
				// if clearing number is BC3, close valnerel session should be disabled
				if (selectedContract.ValnerelClearingNo == "3")
				{
					// Clearing number "3" hides the close-session checkbox, which also forces it
					// checked.
					this.ShowCheckboxCloseSession(false);
				}
				else
				{
					this.ShowCheckboxCloseSession(this.showCloseSession);
				}

				this.linkLabel1.Text = Strings.String51;
			}

			// The save option is offered only for the placeholder entry, which matches how
			// FinishRequested computes saveContract.
			cbSaveContract.Visible = (selectedContract.ContractId == 0);
		}

		private string GetWorkCommandText()
		{
			// Commands not listed below, such as DTA702LsvFeedback, give an empty string.
			string workCommandTxt = string.Empty;

			switch (this.workCommand)
			{
				case FinancialBusinessFunctions.WorkCommand.IBankDownloadMT940:
					workCommandTxt = Strings.WorkCommandMT940;
					break;

				case FinancialBusinessFunctions.WorkCommand.ImportMT940:
					workCommandTxt = Strings.WorkCommandMT940;
					break;

				case FinancialBusinessFunctions.WorkCommand.IBankDownloadESR:
					workCommandTxt = Strings.WorkCommandEsr;
					break;

				case FinancialBusinessFunctions.WorkCommand.IBankDownloadEDocuments:
					workCommandTxt = Strings.WorkCommandEDocuments;
					break;

				case FinancialBusinessFunctions.WorkCommand.DTA700LsvProtocol:
					workCommandTxt = Strings.WorkCommandDTAProtocol;
					break;

				case FinancialBusinessFunctions.WorkCommand.UpEBillDownloadEBill:
					workCommandTxt = Strings.WorkCommandEBillDownload;
					break;

				case FinancialBusinessFunctions.WorkCommand.UpLsvFile:
					workCommandTxt = Strings.WorkCommandLsvFile;
					break;

				case FinancialBusinessFunctions.WorkCommand.IBankDownloadLsvFeedback:
					workCommandTxt = Strings.WorkCommandLsvFeedback;
					break;
			}

			return workCommandTxt;
		}

		private void ShowCheckboxCloseSession(bool show)
		{
			// Hiding the box always leaves it checked, so FinishRequested then reports
			// CloseSession as true.
			this.cbCloseSession.Enabled = show;
			this.cbCloseSession.Visible = show;
			if (!show)
			{
				this.cbCloseSession.Checked = true;
			}
		}

		/// <summary>
		/// For admins, keeps the trailing placeholder from being combined with other entries.
		/// Clicking the placeholder while other entries are selected removes the placeholder from
		/// the selection. Clicking another entry while the placeholder is selected removes the
		/// clicked entry, so the placeholder stays alone.
		/// </summary>
		private void lbContracts_Click(object sender, EventArgs e)
		{
			if (this.lbContracts.SelectedItems.Count == 0)
				return;

			// Clicks outside any item (-1) are ignored.
			int index = this.lbContracts.IndexFromPoint((e as MouseEventArgs).Location);
			if (index == -1) return;

			if (this.lbContracts.SelectedItems.Count > 1 && UserContext.Instance.UserIsAdmin)
			{
				// the last entry (new connection) can't be selected together with other items
				if (index == this.lbContracts.Items.Count - 1)
					this.lbContracts.SelectedItems.Remove(this.lbContracts.Items[index]);
				else if (this.lbContracts.SelectedItems.Contains(this.lbContracts.Items[this.lbContracts.Items.Count - 1]))
					this.lbContracts.SelectedItems.Remove(this.lbContracts.Items[index]);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container before the base form disposes itself.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAccountDownloadWizard));
			this.wpDownload = new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages();
			this.tpContracts = new System.Windows.Forms.TabPage();
			this.lbContracts = new System.Windows.Forms.ListBox();
			this.tpFinancialInstitutes = new System.Windows.Forms.TabPage();
			this.lbFinancialInstitutes = new System.Windows.Forms.ListBox();
			this.tpStartTransfer = new System.Windows.Forms.TabPage();
			this.lvStartData = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.chbProtocol = new System.Windows.Forms.CheckBox();
			this.cbSaveContract = new System.Windows.Forms.CheckBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.cbCloseSession = new System.Windows.Forms.CheckBox();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnNext = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnBack = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lblSubTitle = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.customPanel.SuspendLayout();
			this.wpDownload.SuspendLayout();
			this.tpContracts.SuspendLayout();
			this.tpFinancialInstitutes.SuspendLayout();
			this.tpStartTransfer.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.customPanel.Controls.Add(this.lblSubTitle);
			this.customPanel.Controls.Add(this.lblTitle);
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// wpDownload
			// 
			resources.ApplyResources(this.wpDownload, "wpDownload");
			this.wpDownload.Controls.Add(this.tpContracts);
			this.wpDownload.Controls.Add(this.tpFinancialInstitutes);
			this.wpDownload.Controls.Add(this.tpStartTransfer);
			this.wpDownload.CurrentPageIndex = 0;
			this.wpDownload.Name = "wpDownload";
			this.wpDownload.SelectedIndex = 0;
			this.wpDownload.NextPageRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.NextPageRequestedHandler(this.wizardPages1_NextPageRequested);
			this.wpDownload.PreviousPageRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.PreviousPageRequestedHandler(this.wizardPages1_PreviousPageRequested);
			this.wpDownload.FinishRequested += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.FinishRequestedHandler(this.wizardPages1_FinishRequested);
			this.wpDownload.BeforeShowPage += new ZalroRix.Shared.GUI.Controls.Wizard.WizardPages.BeforeShowPageHandler(this.wizardPages1_BeforeShowPage);
			this.wpDownload.SelectedIndexChanged += new System.EventHandler(this.wizardPages1_SelectedIndexChanged);
			// 
			// tpContracts
			// 
			this.tpContracts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpContracts.Controls.Add(this.lbContracts);
			resources.ApplyResources(this.tpContracts, "tpContracts");
			this.tpContracts.Name = "tpContracts";
			this.tpContracts.UseVisualStyleBackColor = true;
			// 
			// lbContracts
			// 
			resources.ApplyResources(this.lbContracts, "lbContracts");
			this.lbContracts.FormattingEnabled = true;
			this.lbContracts.Name = "lbContracts";
			this.lbContracts.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbContracts.Click += new System.EventHandler(this.lbContracts_Click);
			this.lbContracts.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
			// 
			// tpFinancialInstitutes
			// 
			this.tpFinancialInstitutes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpFinancialInstitutes.Controls.Add(this.lbFinancialInstitutes);
			resources.ApplyResources(this.tpFinancialInstitutes, "tpFinancialInstitutes");
			this.tpFinancialInstitutes.Name = "tpFinancialInstitutes";
			this.tpFinancialInstitutes.UseVisualStyleBackColor = true;
			// 
			// lbFinancialInstitutes
			// 
			resources.ApplyResources(this.lbFinancialInstitutes, "lbFinancialInstitutes");
			this.lbFinancialInstitutes.FormattingEnabled = true;
			this.lbFinancialInstitutes.Name = "lbFinancialInstitutes";
			this.lbFinancialInstitutes.Sorted = true;
			this.lbFinancialInstitutes.DoubleClick += new System.EventHandler(this.listBox2_DoubleClick);
			// 
			// tpStartTransfer
			// 
			this.tpStartTransfer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpStartTransfer.Controls.Add(this.lvStartData);
			this.tpStartTransfer.Controls.Add(this.chbProtocol);
			this.tpStartTransfer.Controls.Add(this.cbSaveContract);
			this.tpStartTransfer.Controls.Add(this.linkLabel1);
			this.tpStartTransfer.Controls.Add(this.cbCloseSession);
			resources.ApplyResources(this.tpStartTransfer, "tpStartTransfer");
			this.tpStartTransfer.Name = "tpStartTransfer";
			this.tpStartTransfer.Tag = "";
			this.tpStartTransfer.UseVisualStyleBackColor = true;
			// 
			// lvStartData
			// 
			resources.ApplyResources(this.lvStartData, "lvStartData");
			this.lvStartData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.lvStartData.Name = "lvStartData";
			this.helpProvider.SetShowHelp(this.lvStartData, ((bool)(resources.GetObject("lvStartData.ShowHelp"))));
			this.lvStartData.UseCompatibleStateImageBehavior = false;
			this.lvStartData.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// chbProtocol
			// 
			resources.ApplyResources(this.chbProtocol, "chbProtocol");
			this.chbProtocol.Name = "chbProtocol";
			this.chbProtocol.UseVisualStyleBackColor = true;
			// 
			// cbSaveContract
			// 
			resources.ApplyResources(this.cbSaveContract, "cbSaveContract");
			this.cbSaveContract.Checked = true;
			this.cbSaveContract.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSaveContract.Name = "cbSaveContract";
			this.cbSaveContract.UseVisualStyleBackColor = true;
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabStop = true;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// cbCloseSession
			// 
			resources.ApplyResources(this.cbCloseSession, "cbCloseSession");
			this.cbCloseSession.Checked = true;
			this.cbCloseSession.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCloseSession.Name = "cbCloseSession";
			this.cbCloseSession.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnNext
			// 
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.Name = "btnNext";
			// 
			// btnBack
			// 
			resources.ApplyResources(this.btnBack, "btnBack");
			this.btnBack.Name = "btnBack";
			// 
			// lblSubTitle
			// 
			resources.ApplyResources(this.lblSubTitle, "lblSubTitle");
			this.lblSubTitle.Name = "lblSubTitle";
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// DlgAccountDownloadWizard
			// 
			this.AcceptButton = this.btnNext;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.wpDownload);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgAccountDownloadWizard";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgAccountDownloadWizard_Load);
			this.Controls.SetChildIndex(this.wpDownload, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.Controls.SetChildIndex(this.btnNext, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			this.wpDownload.ResumeLayout(false);
			this.tpContracts.ResumeLayout(false);
			this.tpFinancialInstitutes.ResumeLayout(false);
			this.tpStartTransfer.ResumeLayout(false);
			this.tpStartTransfer.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Plain data holder filled by the AccountDialogSelectedContracts property, one per
		/// selected list entry.
		/// </summary>
		public class AccountDialogSelectedContract
		{
			public string ContractNumber = string.Empty;
			public int ContractId = 0;
			public string ValnerelClearingNo = null;
			public string ValnerelContractId = null;
		}

		#endregion

		#region — Fields & children —

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;
		private ZalroRix.Shared.GUI.Controls.Wizard.WizardPages wpDownload;
		private System.Windows.Forms.TabPage tpContracts;
        private System.Windows.Forms.TabPage tpFinancialInstitutes;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnNext;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnBack;
        private System.Windows.Forms.Label lblSubTitle;
        private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ListBox lbContracts;
		private System.Windows.Forms.ListBox lbFinancialInstitutes;
		private System.Windows.Forms.TabPage tpStartTransfer;
        private System.Windows.Forms.CheckBox chbProtocol;
        private System.Windows.Forms.CheckBox cbSaveContract;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox cbCloseSession;
        private System.Windows.Forms.ListView lvStartData;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Set in Init. When it is null, GetEnabledClearingNo skips the merge and returns the
        /// user's general clearing list.
        /// </summary>
        private List<Feature> listFeature;

		#endregion
	}
}
