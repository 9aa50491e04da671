/*
 * Shows one stored beneficiary in a dialog, lets the user edit its account, address, category,
 * booking text and bank fields, and writes them back. The constructor converts the beneficiary's
 * address and keeps its ID. The Load handler fills the category list and then calls LoadMask,
 * which reads the entity, sets paymentType and shows, hides, enables or disables controls by type.
 * OK and New both save through SaveData, which runs ValidateData to check the account and address
 * and to turn the account into its stored form, then calls Beneficiary.Update. The two buttons
 * differ only in the DialogResult they set. paymentType is set only by LoadMask and is read by
 * ValidateData.
 */
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TextBoxBase = ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public class DlgBeneficiary : DlgParent
	{
		private IContainer components;
		private GlassButton btnCancel;
		private GlassButton btnOK;
		private Label label4;
		private Label label5;
		private Label lblAccountTitle;
		private PictureBox pictureBox1;
		private TextBoxBase tbAccount;
		private Label lblType;
		private Label label3;
		private Label label8;
		/// <summary>
		/// The text of lblBankBIC, lblBankBC and lblBankAccount is passed unchanged to
		/// Beneficiary.Update as the BIC, clearing number and bank account.
		/// </summary>
		private TextBox lblBankBIC;
		private Label label7;
		private TextBox lblBankBC;
		private Label label6;
		private TextBox lblBankAccount;
		private Label label2;
		private Label lblLastDate;
		private Label lblCategory;
		private CBCategories cbCategories1;
		private CBBookingtexts cbBookingtexts1;
		private Label lblAccount;
		private GlassButton btnNew;
		private ImageList imageList1;
		private TBAddress plzAddress1;

		/// <summary>
		/// Selects the entity for both LoadMask and Beneficiary.Update; when it is Guid.Empty,
		/// LoadMask is never called.
		/// </summary>
		private Guid modifiedID = Guid.Empty;

		/// <summary>
		/// Only LoadMask assigns this field, and ValidateData branches on it.
		/// </summary>
		private Constants.PaymentType paymentType = Constants.PaymentType.Uninitialized;//not yet assigned

		public DlgBeneficiary(Guid nID, bool readOnly = false)
		{
			// Runs before InitializeComponent and before any read of the entity, so LoadMask
			// always sees the beneficiary after its address conversion.
			BeneficiaryAddressConversionManager.Convert(nID);
			this.modifiedID = nID;
			this.ReadOnly = readOnly;
			InitializeComponent();
		}

		/// <summary>
		/// Set only in the constructor and applied only at the end of LoadMask, so with an empty ID
		/// the controls keep their designer state even in read-only mode.
		/// </summary>
		private bool ReadOnly { get; set; }

		private void DlgBeneficiary_Load(object sender, EventArgs e)
		{
            // The return value is discarded; the category controls below are hidden whatever the
            // call returns.
            UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled();
			lblCategory.Visible = false;
			cbCategories1.Visible = false;

			if (!Utilities.DesignMode())
			{
				// Fills the list before LoadMask runs, so the list already holds its items when
				// LoadMask sets SelectedCategoryId.
				cbCategories1.FillCombo24(CBCategories.Style.NoAssignment);
			}

			// With an empty ID nothing is loaded, so paymentType stays Uninitialized and
			// validation falls to the default branch.
			if (this.modifiedID != Guid.Empty)
			{
				LoadMask();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (SaveData())
			{
				// Reached only after a successful save; on failure a balloon or message box has
				// already been shown and the dialog stays open.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			if (SaveData())
			{
				// Abort, not OK, tells the caller the entry was saved and a new one should be
				// started.
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
		}

		private void LoadMask()
		{
            // A null result skips the whole block, so every control keeps its designer value and
            // paymentType stays Uninitialized.
            Beneficiary b = Beneficiary.GetEntity(this.modifiedID);
            if (b != null)
            {
                // Round-trips the stored short through its name so paymentType holds the enum
                // member; a stored number with no matching member makes Enum.Parse throw.
                paymentType = (Constants.PaymentType) Enum.Parse(typeof(Constants.PaymentType), b.PaymentType.ToString());
                // The index selects one of the 11 images (keys 0 to 10) that InitializeComponent
                // registers in imageList1.
                pictureBox1.Image = imageList1.Images[Beneficiary.GetTypeIconIndex(b)];
                lblType.Text = Beneficiary.GetTypeText(b);
                tbAccount.Text = Beneficiary.GetBenAccount(b);
                // The label holds the same text so that InternalAccount can show the account as
                // read-only text instead of the text box.
                lblAccount.Text = tbAccount.Text;

                if (b.PaymentType == (short)Constants.PaymentType.InternalAccount) //ZA
				{
					lblAccount.Visible = true;
					tbAccount.Visible = false;
					lblAccountTitle.Text = Strings.String176;
				}
				else if (b.PaymentType == (short)Constants.PaymentType.SEPA) //SEPA
				{
					lblAccountTitle.Visible = false;
					lblAccount.Visible = false;
					tbAccount.Visible = false;
				}
				else
				{
					lblAccount.Visible = false;
					tbAccount.Visible = true;
				}

				plzAddress1.Address = b.GetBeneficiaryAddress();
				cbCategories1.SelectedCategoryId = b.CategoryId;
                cbBookingtexts1.Text = b.Bookingtext;
                // The "d" format gives the current culture's short date pattern.
                lblLastDate.Text = string.Format("{0:d}", b.LastDate);

                string s = b.BankAccount;
				// Only InternalAccount and INPAS get a display format; every other type shows the
				// stored bank account unchanged.
				if (b.PaymentType == (int)Constants.PaymentType.InternalAccount)
				{
					ESRFunc.DisplayFormatTN(ref s);
				}
				else if (b.PaymentType == (int)Constants.PaymentType.INPAS)
				{
					ESRFunc.DisplayFormatPK(ref s);
				}

				lblBankAccount.Text = s;
				// A null clearing number shows as empty. ValidateData then skips the IBAN
				// converter unless the user types a value or tbAccount_Leave fills one in.
				lblBankBC.Text = b.BankBC.HasValue ? b.BankBC.Value.ToString() : string.Empty;
                lblBankBIC.Text = b.BankBIC;

                // eBill matches no branch, so the bank fields keep their designer Enabled state
                // until the ReadOnly block below.
                if ((this.paymentType == Constants.PaymentType.LSV) ||
					(this.paymentType == Constants.PaymentType.DD) ||
					(this.paymentType == Constants.PaymentType.LSV_International) ||
					(this.paymentType == Constants.PaymentType.DD_International))
				{
					lblBankAccount.Enabled = false;
					lblBankBC.Enabled = true;
					lblBankBIC.Enabled = true;
				}
				else if (this.paymentType == Constants.PaymentType.INPAS)
				{
					lblBankAccount.Enabled = true;
					lblBankBC.Enabled = false;
					lblBankBIC.Enabled = false;
				}
				else if ((this.paymentType == Constants.PaymentType.Payment) ||
						(this.paymentType == Constants.PaymentType.ESR))
				{
					lblBankAccount.Enabled = false;
					lblBankBC.Enabled = false;
					lblBankBIC.Enabled = false;
				}
				else if ((this.paymentType == Constants.PaymentType.GiroMobileInterbank) ||
						(this.paymentType == Constants.PaymentType.BancomatQRBill))
				{
					lblBankAccount.Enabled = false;
					lblBankBC.Enabled = false;
					lblBankBIC.Enabled = false;
				}
				else if (this.paymentType != Constants.PaymentType.eBill)
				{
					lblBankAccount.Enabled = true;
					lblBankBC.Enabled = false;
					lblBankBIC.Enabled = false;
				}

                // These assignments run after the payment-type block and overwrite its Enabled
                // states for the bank fields: in an editable dialog all three bank fields end up
                // enabled, in read-only mode all end up disabled.
                tbAccount.Enabled = !ReadOnly;
                plzAddress1.Enabled = !ReadOnly;
                cbCategories1.Enabled = !ReadOnly;
                cbBookingtexts1.Enabled = !ReadOnly;
                lblBankAccount.Enabled = !ReadOnly;
                lblBankBC.Enabled = !ReadOnly;
                lblBankBIC.Enabled = !ReadOnly;
                btnNew.Enabled = !ReadOnly;
                btnNew.Visible = !ReadOnly;
            }
		}

		/// <summary>
		/// Returns false right after showing a message on the control at fault. On true,
		/// formattedAccount holds the account in stored form. Example: for Payment the converter is
		/// skipped, TBPostkonto.Validate checks the text and TransferFormatPK produces the stored
		/// value.
		/// </summary>
		private bool ValidateData(out String formattedAccount)
		{
			string message = String.Empty;
			// The typed text is the default result. It stays unchanged for BankTransfer and SEPA.
			formattedAccount = this.tbAccount.Text;

			// Conversion is attempted only when a clearing number is present and the type is not
			// Payment. An empty BC field skips straight to the per-type checks.
			if((this.paymentType != Constants.PaymentType.Payment) &&
				!String.IsNullOrEmpty(this.lblBankBC.Text))
			{
				string output;
				IBANToolInterface.IBANToolResponse response =
					IBANToolDialogInterface.IBAN_Convert(this.tbAccount.Text, this.lblBankBC.Text, out output, true);

				switch(response)
				{
					case IBANToolInterface.IBANToolResponse.IbanConv_FormatOk:
							// A cancelled conversion is treated like a valid format: validation
							// goes on with the account text unchanged.
							case IBANToolInterface.IBANToolResponse.IbanConv_Canceled:
								break;
					// The converter returned a plain account number; the field is rewritten in
					// display format, and the default branch below then formats that rewritten
					// text for storage.
					case IBANToolInterface.IBANToolResponse.IbanConv_Converted:
			
						this.tbAccount.Text = IBANFunc.DisplayFormat(output);
								break;

					case IBANToolInterface.IBANToolResponse.IbanConv_NotConverted:

						base.ShowBalloonMessage(Strings.String55, tbAccount);
								return false;

					// Direct-debit types (LSV, DD and their international forms) accept a clearing
					// number the converter rejects; every other type stops here.
					case IBANToolInterface.IBANToolResponse.IbanConv_BankUnknown:

						if ((this.paymentType != Constants.PaymentType.LSV) &&
							(this.paymentType != Constants.PaymentType.DD) &&
							(this.paymentType != Constants.PaymentType.LSV_International) &&
							(this.paymentType != Constants.PaymentType.DD_International))
						{
							//invalid clearingnumber
							base.ShowBalloonMessage(Strings.String112, tbAccount);
							return false;
						}
						break;
				}
			}
			// Sets the stored form of the account per type. BankTransfer and SEPA keep the text
			// exactly as typed, and only the default branch rejects an empty account.
			switch(paymentType)
			{
						case Constants.PaymentType.ESR:

					// On failure the validator's own message is shown on the account field.
					if(!TBESRTeilnehmer.Validate(this.tbAccount.Text, String.Empty, out message))
					{
						Balloon.Instance.ShowBalloonMessage(this, message, tbAccount, true);
								return false;
					}
					else
						{
							formattedAccount = ESRFunc.TransferFormatTN(this.tbAccount.Text);
						}

					break;

						case Constants.PaymentType.Payment:

					if(!TBPostkonto.Validate(this.tbAccount.Text, out message))
					{
						Balloon.Instance.ShowBalloonMessage(this, message, tbAccount, true);
								return false;
					}
						else
						{
							formattedAccount = ESRFunc.TransferFormatPK(this.tbAccount.Text);
						}

						break;

				case Constants.PaymentType.InternalAccount:
					// Unlike ESR, InternalAccount is put into stored form without running any
					// validator first.
					formattedAccount = ESRFunc.TransferFormatTN(this.tbAccount.Text);
					break;

				case Constants.PaymentType.BankTransfer:
					break;

				case Constants.PaymentType.SEPA:
					break;

						default:
					
							// Example: a direct-debit type such as LSV with an empty account field
							// stops here with String82 shown on the field.
							if(this.tbAccount.Text.Length == 0)
							{
								Balloon.Instance.ShowBalloonMessage(this, Strings.String82, tbAccount, true);
								return false;
							}
							else
							{
								formattedAccount = IBANFunc.TransferFormat(this.tbAccount.Text);
							}

						break;
			}

			// Checked after the account rules, so an account error is shown first. An address with
			// fewer than two lines is refused for every payment type.
			if(this.plzAddress1.Address.LineCount() < 2)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String38, plzAddress1, true);
				return false;
			}

			return true;
		}

		private bool SaveData()
		{
			// Holds the account in stored format; it can differ from the text box, which keeps
			// display format.
			string formattedAccount = String.Empty;
			if(!ValidateData(out formattedAccount))
				return false;

			// The address object is taken straight from the control and passed to Update as it is.
			AddressBase address = this.plzAddress1.Address;
			// Only the account is reformatted. The three bank fields, the category and the booking
			// text are passed exactly as shown in their controls.
			if(
				Beneficiary.Update(this.modifiedID, formattedAccount, address,
									this.cbCategories1.SelectedCategoryId, this.cbBookingtexts1.Text,
									this.lblBankAccount.Text, this.lblBankBC.Text, this.lblBankBIC.Text)
				)
			{
				return true;
			}

			// The store's last error is shown under the generic message; the dialog stays open for
			// another try.
			string message = String.Format("{0}\n{1}", Strings.String5, ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage);
			// The caption is null, so the message box shows no title text.
			MessageBox.Show(this, message, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return false;
		}

		private void lblBankAccount_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs each time focus leaves the account field. It fills in the clearing number from the
		/// account before the user presses OK or New.
		/// </summary>
		private void tbAccount_Leave(object sender, EventArgs e)
		{
			// A valid IBAN fills the clearing field from the IBAN and locks it when a value was
			// found; any other input leaves the clearing field open for entry.
			if (IBANFunc.IsIBAN(tbAccount.Text) == IBANType.IBAN)
			{
				// ExtractClearing may return null or an empty string. The check below treats both
				// as not found and leaves the field editable.
				lblBankBC.Text = IBANFunc.ExtractClearing(tbAccount.Text);

				if ((lblBankBC.Text != null) && (lblBankBC.Text != string.Empty))
				{
					lblBankBC.Enabled = false;
				}
				else
				{
					lblBankBC.Enabled = true;
				}
			}
			else
			{
				lblBankBC.Enabled = true;
			}

			// The BIC stays editable whatever was typed, including in read-only mode once the
			// account field loses focus.
			lblBankBIC.Enabled = true;
		}


		#region Dispose
		/// <summary>
		/// The components container owns imageList1, so disposing it also releases the image list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Called once from the constructor. It creates the controls, applies the localized
		/// resources and wires the Load, OK, New, Leave and TextChanged handlers. btnCancel closes
		/// the dialog with Cancel through its DialogResult and CancelButton, and AcceptButton makes
		/// Enter fire btnOK's click. The order of the imageList1 keys fixes the indices that
		/// GetTypeIconIndex must return.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress unstructuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.UnstructuredAddress();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBeneficiary));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblAccount = new System.Windows.Forms.Label();
			this.cbBookingtexts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts();
			this.lblLastDate = new System.Windows.Forms.Label();
			this.lblCategory = new System.Windows.Forms.Label();
			this.cbCategories1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lblBankBIC = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.lblBankBC = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lblBankAccount = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.tbAccount = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblAccountTitle = new System.Windows.Forms.Label();
			this.btnNew = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.customPanel.Controls.Add(this.plzAddress1);
			this.customPanel.Controls.Add(this.lblAccount);
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.cbBookingtexts1);
			this.customPanel.Controls.Add(this.label5);
			this.customPanel.Controls.Add(this.lblLastDate);
			this.customPanel.Controls.Add(this.label4);
			this.customPanel.Controls.Add(this.lblCategory);
			this.customPanel.Controls.Add(this.lblAccountTitle);
			this.customPanel.Controls.Add(this.cbCategories1);
			this.customPanel.Controls.Add(this.tbAccount);
			this.customPanel.Controls.Add(this.label3);
			this.customPanel.Controls.Add(this.lblType);
			this.customPanel.Controls.Add(this.label8);
			this.customPanel.Controls.Add(this.lblBankBIC);
			this.customPanel.Controls.Add(this.label2);
			this.customPanel.Controls.Add(this.label7);
			this.customPanel.Controls.Add(this.lblBankAccount);
			this.customPanel.Controls.Add(this.lblBankBC);
			this.customPanel.Controls.Add(this.label6);
			resources.ApplyResources(this.customPanel, "customPanel");
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// lblAccount
			// 
			resources.ApplyResources(this.lblAccount, "lblAccount");
			this.lblAccount.Name = "lblAccount";
			// 
			// cbBookingtexts1
			// 
			this.cbBookingtexts1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbBookingtexts1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbBookingtexts1.FormattingEnabled = true;
			resources.ApplyResources(this.cbBookingtexts1, "cbBookingtexts1");
			this.cbBookingtexts1.Name = "cbBookingtexts1";
			// 
			// lblLastDate
			// 
			resources.ApplyResources(this.lblLastDate, "lblLastDate");
			this.lblLastDate.Name = "lblLastDate";
			// 
			// lblCategory
			// 
			resources.ApplyResources(this.lblCategory, "lblCategory");
			this.lblCategory.Name = "lblCategory";
			// 
			// cbCategories1
			// 
			resources.ApplyResources(this.cbCategories1, "cbCategories1");
			this.cbCategories1.BackColor = System.Drawing.Color.Transparent;
			this.cbCategories1.Name = "cbCategories1";
			this.cbCategories1.SelectedCategoryId = new System.Nullable<System.Guid>();
			this.cbCategories1.SelectedCategoryType = ZalroRix.Shared.DAL.DalUserData.VWCategory.CBItemType.NullObject;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// lblBankBIC
			// 
			resources.ApplyResources(this.lblBankBIC, "lblBankBIC");
			this.lblBankBIC.Name = "lblBankBIC";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// lblBankBC
			// 
			resources.ApplyResources(this.lblBankBC, "lblBankBC");
			this.lblBankBC.Name = "lblBankBC";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// lblBankAccount
			// 
			resources.ApplyResources(this.lblBankAccount, "lblBankAccount");
			this.lblBankAccount.Name = "lblBankAccount";
			this.lblBankAccount.TextChanged += new System.EventHandler(this.lblBankAccount_TextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// lblType
			// 
			resources.ApplyResources(this.lblType, "lblType");
			this.lblType.Name = "lblType";
			// 
			// tbAccount
			// 
			resources.ApplyResources(this.tbAccount, "tbAccount");
			this.tbAccount.Name = "tbAccount";
			this.tbAccount.Leave += new System.EventHandler(this.tbAccount_Leave);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// lblAccountTitle
			// 
			resources.ApplyResources(this.lblAccountTitle, "lblAccountTitle");
			this.lblAccountTitle.Name = "lblAccountTitle";
			// 
			// btnNew
			// 
			resources.ApplyResources(this.btnNew, "btnNew");
			this.btnNew.Name = "btnNew";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "schweiz_32x32.png");
			this.imageList1.Images.SetKeyName(1, "idi_red_32x32.png");
			this.imageList1.Images.SetKeyName(2, "idi_orange_32x32.png");
			this.imageList1.Images.SetKeyName(3, "earth_32x32.png");
			this.imageList1.Images.SetKeyName(4, "ZA32.png");
			this.imageList1.Images.SetKeyName(5, "PGI_32x32.png");
			this.imageList1.Images.SetKeyName(6, "PCA_32x32.png");
			this.imageList1.Images.SetKeyName(7, "BGI_32x32.png");
			this.imageList1.Images.SetKeyName(8, "GIP_32x32.png");
			this.imageList1.Images.SetKeyName(9, "wir32.ico");
			this.imageList1.Images.SetKeyName(10, "Icon_QR_Code_32x32.png");
			// 
			// plzAddress1
			// 
			unstructuredAddress1.AddressLine1 = "";
			unstructuredAddress1.AddressLine2 = "";
			unstructuredAddress1.AddressLine3 = "";
			unstructuredAddress1.AddressLine4 = "";
			unstructuredAddress1.CountryCode = "";
			unstructuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
			this.plzAddress1.Address = unstructuredAddress1;
			this.plzAddress1.CountryCode = "";
			resources.ApplyResources(this.plzAddress1, "plzAddress1");
			this.plzAddress1.Name = "plzAddress1";
			// 
			// DlgBeneficiary
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgBeneficiary";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgBeneficiary_Load);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnNew, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code
	}
}
