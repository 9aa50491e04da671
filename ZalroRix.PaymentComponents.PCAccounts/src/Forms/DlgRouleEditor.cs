/*
 * Edits one category rule (a VWCategoryRoule) in a dialog and writes the changes back into the
 * same object the caller passed in. On Load the category and cost-center combos are filled. Then
 * either a stored rule's fields are copied into the controls, or, for a new rule, the account
 * given by accountId is preselected. OK runs ValidateData, and only when it passes copies the
 * controls back into the rule. Amount signs are normalized by category type and the two amounts
 * are ordered before the dialog closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Builds on DlgParent, which supplies customPanel and ShowBalloonMessage used below.
    /// </summary>
    public class DlgRouleEditor : DlgParent
    {
        /// <summary>
        /// The business case of a rule, the type of its category (MainCategory.Type): the outgoing
        /// types, whose transactions are debited below zero.
        /// </summary>
        public enum Geschaeftsfall
        {
            Soll = 2,
            Sonstige = 4
        }

        /// <summary>
        /// The caller's rule object, edited in place: only btnOK_Click writes to it, so Cancel
        /// leaves it as it was.
        /// </summary>
        private VWCategoryRoule roule;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts cbDebitAccounts1;
        private Label label2;
        private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper1;
        private Label label4;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories cbCategories1;
        private Label label3;
        private RadioButton rbAll;
        private RadioButton rbOne;
        private TextBox tbText;
        private Label label6;
        private CheckBox chbText;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag2;
        private Label label5;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
        private CheckBox chbAmount;
        private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper2;
        private TextBox tbComment;
        private Label label7;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private TextBox tbName;
        private Label label8;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters cbCostCenters;

        /// <summary>
        /// Read only for a new rule, to preselect its account in the account combo.
        /// </summary>
        private Guid accountId = Guid.Empty;

        public DlgRouleEditor(VWCategoryRoule roule, Guid accountId)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // Load reads roule without a null check, so a caller must pass an object even for a
            // new rule.
            this.roule = roule;
            this.accountId = accountId;           
        }

        private void DlgRouleEditor_Load(object sender, EventArgs e)
        {
            // Both combos are filled here, before the branch below assigns their selections.
            cbCategories1.FillComboAll(ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories.Style.AllCategories);

            // Default match mode; a stored rule overwrites it from UseAnd further down.
            rbOne.Checked = true;
            cbCostCenters.FillCombo();

            // A non-null CategoryRouleId marks a stored rule; otherwise the dialog is preparing a
            // new one.
            if (roule.CategoryRouleId != null)
            {
                tbName.Text = roule.RouleName;
                cbDebitAccounts1.SelectedAccount = roule.Number;
                cbCategories1.SelectedCategoryId = roule.CategoryId;      


                // Amount2 is shown only when Amount1 is set; a rule with only Amount2 opens with
                // the amount filter unchecked.
                if(roule.Amount1 != null)
                {
                    tbBetrag1.Text = roule.Amount1.ToString();
                    chbAmount.Checked = true;

                    if (roule.Amount2 != null)
                    {
                        tbBetrag2.Text = roule.Amount2.ToString();
                    }
                }
                else
                {
                    chbAmount.Checked = false;
                }

                if (!string.IsNullOrEmpty(roule.BookingText))
                    tbText.Text = roule.BookingText;

                chbText.Checked = !String.IsNullOrEmpty(roule.BookingText);

                if(!string.IsNullOrEmpty(roule.Comment))
                    tbComment.Text = roule.Comment;

                // A null or Guid.Empty cost center leaves the combo without a selection.
                if(roule.CostCenterId != null)
                    if (roule.CostCenterId != Guid.Empty)
                       cbCostCenters.SelectedCostCenterID = roule.CostCenterId.Value;

                rbOne.Checked = !Utilities.GetSafeBool(roule.UseAnd);
                rbAll.Checked = Utilities.GetSafeBool(roule.UseAnd);

            }
            else
            {
                // For a new rule the account number is looked up from accountId and selected by
                // that number.
                string accountNr = Account.GetAccountFromID(accountId, true);
                cbDebitAccounts1.SelectedAccount = accountNr;
            }

            // Setting Checked to its current value raises no CheckedChanged, so both handlers are
            // called directly to sync the Enabled state of the input boxes.
            chbAmount_CheckedChanged(null, null);
            chbText_CheckedChanged(null, null);
        }

        private void chbAmount_CheckedChanged(object sender, EventArgs e)
        {
            tbBetrag1.Enabled = chbAmount.Checked;
            tbBetrag2.Enabled = chbAmount.Checked;
        }

        private void chbText_CheckedChanged(object sender, EventArgs e)
        {
            tbText.Enabled = chbText.Checked;
        }

        /// <summary>
        /// Nothing is written to the rule unless every check in ValidateData passes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ValidateData())
                return;

            roule.RouleName = tbName.Text;
            roule.Number = cbDebitAccounts1.SelectedAccount;
            roule.AccountId = cbDebitAccounts1.SelectedAccountId;
            // AccountId.Value is safe here because ValidateData rejected an empty account
            // selection.
            roule.AccountType = (int)Account.GetTypeFromID(roule.AccountId.Value);

            roule.Name = cbCategories1.SelectedCategoryName;
            roule.CategoryId = cbCategories1.SelectedCategoryId;
            // Cleared first so that an unchecked amount filter stores no amounts.
            roule.Amount1 = roule.Amount2 = null;


            if (chbAmount.Checked)
            {
                // Income and transfer rules get negative amounts, and all other types get positive
                // ones. If any box has the wrong sign, both boxes are negated, so a zero stays
                // zero. For example, an expense entered as -20 and 0 becomes 20 and 0. The boxes
                // themselves are rewritten, so the user sees the flipped values.
                switch (cbCategories1.SelectedCategoryType)
                {
                    case VWCategory.CBItemType.Income:
                    case VWCategory.CBItemType.Transfer:
                        if ((tbBetrag1.BetragDecimal > 0) || (tbBetrag2.BetragDecimal > 0))
                        {
                            tbBetrag1.BetragDecimal = tbBetrag1.BetragDecimal * -1;
                            tbBetrag2.BetragDecimal = tbBetrag2.BetragDecimal * -1;
                        }
                        break;
                    default:
                        if ((tbBetrag1.BetragDecimal < 0) || (tbBetrag2.BetragDecimal < 0))
                        {
                            tbBetrag1.BetragDecimal = tbBetrag1.BetragDecimal * -1;
                            tbBetrag2.BetragDecimal = tbBetrag2.BetragDecimal * -1;
                        }
                        break;
                }


                // Amount1 always receives the smaller value. For example, an income rule entered
                // as 10 and 50 becomes -10 and -50, so Amount1 is -50 and Amount2 is -10. Equal
                // values give the same result on either branch.
                if (tbBetrag1.BetragDecimal < tbBetrag2.BetragDecimal)
                {
                    roule.Amount1 = tbBetrag1.BetragDecimal;
                    roule.Amount2 = tbBetrag2.BetragDecimal;
                }
                else
                {
                    roule.Amount2 = tbBetrag1.BetragDecimal;
                    roule.Amount1 = tbBetrag2.BetragDecimal;
                }
            }

            // Stored only when the text filter is checked; otherwise the rule keeps null rather
            // than an empty string.
            roule.BookingText = null;
            if (chbText.Checked)
                roule.BookingText = tbText.Text;

            roule.UseAnd = rbAll.Checked;
            roule.Comment = tbComment.Text;

            
            // Guid.Empty means no cost center was chosen.
            if (cbCostCenters.SelectedCostCenterID != Guid.Empty)
            {
                roule.CostCenterName = cbCostCenters.SelectedCostCenterName;
                roule.CostCenterId = cbCostCenters.SelectedCostCenterID;
            }
            else
            {
                roule.CostCenterId = null;
            }
          
            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Also reached through Escape, since btnCancel is the form's CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure, showing a balloon at the
        /// related control and returning false. The name must be non-blank, and an account and a
        /// category must be chosen.
        /// </summary>
        private bool ValidateData()
        {
            if (tbName.Text.Trim().Length == 0)
            {
                this.ShowBalloonMessage(Strings.String76, tbName);
                return false;
            }

            if (cbDebitAccounts1.SelectedAccountId == Guid.Empty)
            {                
                this.ShowBalloonMessage(Strings.String77, cbDebitAccounts1);                
                return false;
            }

            if (cbCategories1.SelectedCategoryId == null || cbCategories1.SelectedCategoryId == Guid.Empty)
            {
                this.ShowBalloonMessage(Strings.String78, label3);                
                return false;
            }


            if (this.chbAmount.Checked)
            {
                // With the amount filter on, at least one of the two boxes must be non-zero.
                if (this.tbBetrag1.Betrag == 0 && this.tbBetrag2.Betrag == 0)
                {
                    this.ShowBalloonMessage(Strings.String79, this.tbBetrag1);
                    return false;
                }
            }

            if (this.chbAmount.Checked)
            {
                // Opposite signs are rejected in either order, while zero may be paired with any
                // sign.
                if (this.tbBetrag1.Betrag < 0 && this.tbBetrag2.Betrag > 0)
                {
                    this.ShowBalloonMessage(Strings.String169, this.tbBetrag1);
                    return false;
                }
            }
            if (this.chbAmount.Checked)
            {
                if (this.tbBetrag1.Betrag > 0 && this.tbBetrag2.Betrag < 0)
                {
                    this.ShowBalloonMessage(Strings.String169, this.tbBetrag1);
                    return false;
                }
            }

            // A checked text filter needs non-blank text.
            if (this.chbText.Checked && this.tbText.Text.Trim().Length == 0)
            {
                this.ShowBalloonMessage(Strings.String81, this.label6);
                return false;
            }

            // A rule needs at least one criterion, amount or text.
            if (!this.chbAmount.Checked && !this.chbText.Checked)
            {
                this.ShowBalloonMessage(Strings.String82, this.chbAmount);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose, before the base class cleans up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRouleEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbDebitAccounts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
            this.grouper1 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbOne = new System.Windows.Forms.RadioButton();
            this.tbText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.chbText = new System.Windows.Forms.CheckBox();
            this.tbBetrag2 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.label5 = new System.Windows.Forms.Label();
            this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.chbAmount = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbCategories1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories();
            this.label3 = new System.Windows.Forms.Label();
            this.grouper2 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
            this.cbCostCenters = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters();
            this.label8 = new System.Windows.Forms.Label();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tbName = new System.Windows.Forms.TextBox();
            this.customPanel.SuspendLayout();
            this.grouper1.SuspendLayout();
            this.grouper2.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.AccessibleDescription = null;
            this.customPanel.AccessibleName = null;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.customPanel.BackgroundImage = null;
            this.customPanel.Controls.Add(this.tbName);
            this.customPanel.Controls.Add(this.grouper1);
            this.customPanel.Controls.Add(this.grouper2);
            this.customPanel.Controls.Add(this.cbDebitAccounts1);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Font = null;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // cbDebitAccounts1
            // 
            this.cbDebitAccounts1.AccessibleDescription = null;
            this.cbDebitAccounts1.AccessibleName = null;
            this.cbDebitAccounts1.AddNewAccountMember = false;
            resources.ApplyResources(this.cbDebitAccounts1, "cbDebitAccounts1");
            this.cbDebitAccounts1.BackColor = System.Drawing.Color.Transparent;
            this.cbDebitAccounts1.BackgroundImage = null;
            this.cbDebitAccounts1.Font = null;
            this.cbDebitAccounts1.Name = "cbDebitAccounts1";
            this.cbDebitAccounts1.SelectedAccount = "";
            this.cbDebitAccounts1.SelectedAccountId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cbDebitAccounts1.ShowAccountsWithEsrInfo = true;
            this.cbDebitAccounts1.ShowTypes = ((ZalroRix.Shared.Core.DebitAccountType)((ZalroRix.Shared.Core.DebitAccountType.Cash | ZalroRix.Shared.Core.DebitAccountType.Bank)));
            // 
            // grouper1
            // 
            this.grouper1.AccessibleDescription = null;
            this.grouper1.AccessibleName = null;
            resources.ApplyResources(this.grouper1, "grouper1");
            this.grouper1.BackgroundColor = System.Drawing.Color.Transparent;
            this.grouper1.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.grouper1.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.AsMoebelH;
            this.grouper1.BackgroundImage = null;
            this.grouper1.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.grouper1.BorderThickness = 1F;
            this.grouper1.ClientMode = true;
            this.grouper1.Controls.Add(this.rbAll);
            this.grouper1.Controls.Add(this.rbOne);
            this.grouper1.Controls.Add(this.tbText);
            this.grouper1.Controls.Add(this.label6);
            this.grouper1.Controls.Add(this.chbText);
            this.grouper1.Controls.Add(this.tbBetrag2);
            this.grouper1.Controls.Add(this.label5);
            this.grouper1.Controls.Add(this.tbBetrag1);
            this.grouper1.Controls.Add(this.chbAmount);
            this.grouper1.Controls.Add(this.label4);
            this.grouper1.Controls.Add(this.cbCategories1);
            this.grouper1.Controls.Add(this.label3);
            this.grouper1.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
            this.grouper1.Font = null;
            this.grouper1.GroupImage = null;
            this.grouper1.Name = "grouper1";
            this.grouper1.PaintGroupBox = true;
            this.grouper1.RoundCorners = 10;
            this.grouper1.ShadowColor = System.Drawing.Color.DarkGray;
            this.grouper1.ShadowControl = false;
            this.grouper1.ShadowThickness = 3;
            // 
            // rbAll
            // 
            this.rbAll.AccessibleDescription = null;
            this.rbAll.AccessibleName = null;
            resources.ApplyResources(this.rbAll, "rbAll");
            this.rbAll.BackgroundImage = null;
            this.rbAll.Font = null;
            this.rbAll.Name = "rbAll";
            this.rbAll.UseVisualStyleBackColor = true;
            // 
            // rbOne
            // 
            this.rbOne.AccessibleDescription = null;
            this.rbOne.AccessibleName = null;
            resources.ApplyResources(this.rbOne, "rbOne");
            this.rbOne.BackgroundImage = null;
            this.rbOne.Checked = true;
            this.rbOne.Font = null;
            this.rbOne.Name = "rbOne";
            this.rbOne.TabStop = true;
            this.rbOne.UseVisualStyleBackColor = true;
            // 
            // tbText
            // 
            this.tbText.AccessibleDescription = null;
            this.tbText.AccessibleName = null;
            resources.ApplyResources(this.tbText, "tbText");
            this.tbText.BackgroundImage = null;
            this.tbText.Font = null;
            this.tbText.Name = "tbText";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // chbText
            // 
            this.chbText.AccessibleDescription = null;
            this.chbText.AccessibleName = null;
            resources.ApplyResources(this.chbText, "chbText");
            this.chbText.BackgroundImage = null;
            this.chbText.Font = null;
            this.chbText.Name = "chbText";
            this.chbText.UseVisualStyleBackColor = true;
            this.chbText.CheckedChanged += new System.EventHandler(this.chbText_CheckedChanged);
            // 
            // tbBetrag2
            // 
            this.tbBetrag2.AccessibleDescription = null;
            this.tbBetrag2.AccessibleName = null;
            this.tbBetrag2.AllowNegative = true;
            resources.ApplyResources(this.tbBetrag2, "tbBetrag2");
            this.tbBetrag2.AnzahlNachkommaStellen = 2;
            this.tbBetrag2.BackgroundImage = null;
            this.tbBetrag2.Betrag = 0;
            this.tbBetrag2.BetragDecimal = 0.00m;
            this.tbBetrag2.Font = null;
            this.tbBetrag2.Name = "tbBetrag2";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // tbBetrag1
            // 
            this.tbBetrag1.AccessibleDescription = null;
            this.tbBetrag1.AccessibleName = null;
            this.tbBetrag1.AllowNegative = true;
            resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
            this.tbBetrag1.AnzahlNachkommaStellen = 2;
            this.tbBetrag1.BackgroundImage = null;
            this.tbBetrag1.Betrag = 0;
            this.tbBetrag1.BetragDecimal = 0.00m;
            this.tbBetrag1.Font = null;
            this.tbBetrag1.Name = "tbBetrag1";
            // 
            // chbAmount
            // 
            this.chbAmount.AccessibleDescription = null;
            this.chbAmount.AccessibleName = null;
            resources.ApplyResources(this.chbAmount, "chbAmount");
            this.chbAmount.BackgroundImage = null;
            this.chbAmount.Font = null;
            this.chbAmount.Name = "chbAmount";
            this.chbAmount.UseVisualStyleBackColor = true;
            this.chbAmount.CheckedChanged += new System.EventHandler(this.chbAmount_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // cbCategories1
            // 
            this.cbCategories1.AccessibleDescription = null;
            this.cbCategories1.AccessibleName = null;
            resources.ApplyResources(this.cbCategories1, "cbCategories1");
            this.cbCategories1.BackColor = System.Drawing.Color.Transparent;
            this.cbCategories1.BackgroundImage = null;
            this.cbCategories1.Font = null;
            this.cbCategories1.Name = "cbCategories1";
            this.cbCategories1.SelectedCategoryId = null;
            this.cbCategories1.SelectedCategoryType = ZalroRix.Shared.DAL.DalUserData.VWCategory.CBItemType.Unknown;            
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // grouper2
            // 
            this.grouper2.AccessibleDescription = null;
            this.grouper2.AccessibleName = null;
            resources.ApplyResources(this.grouper2, "grouper2");
            this.grouper2.BackgroundColor = System.Drawing.Color.Transparent;
            this.grouper2.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.grouper2.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.AsMoebelH;
            this.grouper2.BackgroundImage = null;
            this.grouper2.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.grouper2.BorderThickness = 1F;
            this.grouper2.ClientMode = true;
            this.grouper2.Controls.Add(this.cbCostCenters);
            this.grouper2.Controls.Add(this.label8);
            this.grouper2.Controls.Add(this.tbComment);
            this.grouper2.Controls.Add(this.label7);
            this.grouper2.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
            this.grouper2.Font = null;
            this.grouper2.GroupImage = null;
            this.grouper2.Name = "grouper2";
            this.grouper2.PaintGroupBox = true;
            this.grouper2.RoundCorners = 10;
            this.grouper2.ShadowColor = System.Drawing.Color.DarkGray;
            this.grouper2.ShadowControl = false;
            this.grouper2.ShadowThickness = 3;
            // 
            // cbCostCenters
            // 
            this.cbCostCenters.AccessibleDescription = null;
            this.cbCostCenters.AccessibleName = null;
            resources.ApplyResources(this.cbCostCenters, "cbCostCenters");
            this.cbCostCenters.BackColor = System.Drawing.Color.Transparent;
            this.cbCostCenters.BackgroundImage = null;
            this.cbCostCenters.Font = null;
            this.cbCostCenters.Name = "cbCostCenters";
            this.cbCostCenters.SelectedCostCenterID = null;
            this.cbCostCenters.SelectionType = ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters.SelectType.Involved;
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // tbComment
            // 
            this.tbComment.AccessibleDescription = null;
            this.tbComment.AccessibleName = null;
            resources.ApplyResources(this.tbComment, "tbComment");
            this.tbComment.BackgroundImage = null;
            this.tbComment.Font = null;
            this.tbComment.Name = "tbComment";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbName
            // 
            this.tbName.AccessibleDescription = null;
            this.tbName.AccessibleName = null;
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.BackgroundImage = null;
            this.tbName.Font = null;
            this.tbName.Name = "tbName";
            // 
            // DlgRouleEditor
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = null;
            this.Icon = null;
            this.Name = "DlgRouleEditor";
            this.Load += new System.EventHandler(this.DlgRouleEditor_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            this.grouper1.ResumeLayout(false);
            this.grouper1.PerformLayout();
            this.grouper2.ResumeLayout(false);
            this.grouper2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
