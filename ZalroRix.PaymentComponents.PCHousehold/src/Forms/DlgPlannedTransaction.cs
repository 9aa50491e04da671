using System;
using System.Data;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCHousehold.Forms
{
	/// <summary>
	/// Adds or edits one planned income or expense of the scheduled movements (missing from the tree; written from
	/// the data layer it fills: PlannedTransaction.UpdateTransaction, PlannedTransactionDescription.SaveAssignment and
	/// CalcNextEvent's first-event forms). An expense is stored with a negative amount and the expense category type
	/// in the flag.
	/// </summary>
	public class DlgPlannedTransaction : DlgParent
	{
		private Guid plannedTransactionId;
		private Label lblDescription;
		private TextBox tbDescription;
		private Label lblAccount;
		private ComboBox cbAccount;
		private RadioButton rbIncome;
		private RadioButton rbExpense;
		private Label lblCategory;
		private ComboBox cbCategory;
		private Label lblAmount;
		private TBBetrag tbAmount;
		private Label lblPeriode;
		private ComboBox cbPeriode;
		private Label lblFirstEvent;
		private DateTimePicker dtpFirstEvent;
		private GlassButton btnOK;
		private GlassButton btnCancel;

		/// <param name="plannedTransactionId">Guid.Empty for a new planned transaction.</param>
		public DlgPlannedTransaction(Guid plannedTransactionId)
		{
			this.plannedTransactionId = plannedTransactionId;
			InitializeComponent();

			cbPeriode.Items.AddRange(new object[] { Strings.String30, Strings.String31, Strings.String32, Strings.String33,
				Strings.String34, Strings.String35, Strings.String36, Strings.String37, Strings.String38 });
			DataTable accounts = Account.GetFilteredCollectionTable();
			accounts.Columns.Add("DisplayText");
			foreach (DataRow row in accounts.Rows)
			{
				row["DisplayText"] = row["Number"].ToString().GetNumberAsDisplayText(row["PropNumber"].ToString(), row["Bc"].ToString(), row["Type"].ToString())
					+ "  " + row["Description"];
			}
			cbAccount.DataSource = accounts;
			cbAccount.DisplayMember = "DisplayText";
			cbAccount.ValueMember = "AccountId";

			VWPlannedTransaction planned = plannedTransactionId == Guid.Empty ? null : VWPlannedTransaction.GetEntity(plannedTransactionId);
			if (planned == null)
			{
				rbExpense.Checked = true;
				cbPeriode.SelectedIndex = 6;
				return;
			}
			tbDescription.Text = planned.Description;
			cbAccount.SelectedValue = planned.AccountId;
			decimal amount = Utilities.GetSafeDecimal(planned.Amount);
			rbExpense.Checked = planned.Flag.HasValue ? planned.Flag == (int)MainCategory.MainCategoryType.Ausgaben : amount < 0;
			rbIncome.Checked = !rbExpense.Checked;
			tbAmount.BetragDecimal = Math.Abs(amount);
			int periode = Utilities.GetSafeInt(planned.Periode);
			cbPeriode.SelectedIndex = periode >= 0 && periode < cbPeriode.Items.Count ? periode : 6;
			DateTime next = PlannedTransaction.CalcNextEvent(periode, planned.FirstEvent, DateTime.Today.AddDays(-1));
			dtpFirstEvent.Value = next == DateTime.MinValue ? DateTime.Today : next;

			PlannedTransactionDescriptionCollection assignments = PlannedTransactionDescription.GetCollectionFromPlannedTransactionId(plannedTransactionId);
			if (assignments != null && assignments.Count > 0)
			{
				foreach (VWCategory category in cbCategory.Items)
				{
					if (category.Type > 0 && category.CategoryId == assignments[0].CategoryId)
					{
						cbCategory.SelectedItem = category;
					}
				}
			}
		}

		/// <summary>Id of the saved planned transaction.</summary>
		public Guid PlannedTransactionId
		{
			get { return plannedTransactionId; }
		}

		private void rbIncome_CheckedChanged(object sender, EventArgs e)
		{
			if (!((RadioButton)sender).Checked)
				return;
			cbCategory.Items.Clear();
			if (rbIncome.Checked)
				VWCategory.FillCombo(cbCategory, MainCategory.MainCategoryType.Einzahlungen, MainCategory.MainCategoryType.Einnahmen);
			else
				VWCategory.FillCombo(cbCategory, MainCategory.MainCategoryType.Auszahlungen, MainCategory.MainCategoryType.Ausgaben);
		}

		/// <summary>
		/// The first event as CalcNextEvent reads it: the day of the week for weekly, the day of the month for monthly
		/// movements, else the date as yyyyMMdd.
		/// </summary>
		private static string FirstEventText(int periode, DateTime date)
		{
			if (periode == 8)
				return ((int)date.DayOfWeek).ToString();
			if (periode == 6)
				return date.Day.ToString();
			return date.ToString("yyyyMMdd");
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (cbAccount.SelectedValue == null || cbAccount.SelectedValue == DBNull.Value)
			{
				MessageBox.Show(this, Strings.MsgPlannedAccountMissing, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (tbAmount.BetragDecimal <= 0)
			{
				MessageBox.Show(this, Strings.MsgPlannedAmountMissing, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbAmount.Focus();
				return;
			}

			decimal amount = rbExpense.Checked ? -tbAmount.BetragDecimal : tbAmount.BetragDecimal;
			int type = (int)(rbExpense.Checked ? MainCategory.MainCategoryType.Ausgaben : MainCategory.MainCategoryType.Einnahmen);
			Guid id = PlannedTransaction.UpdateTransaction(plannedTransactionId, tbDescription.Text, (Guid)cbAccount.SelectedValue, type, amount,
				string.Empty, cbPeriode.SelectedIndex, FirstEventText(cbPeriode.SelectedIndex, dtpFirstEvent.Value.Date));
			if (id == Guid.Empty)
			{
				MessageBox.Show(this, UserContext.Instance.LastErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			plannedTransactionId = id;

			PlannedTransactionDescription.DeleteAssignments(id);
			VWCategory category = cbCategory.SelectedItem as VWCategory;
			if (category != null && category.Type > 0)
			{
				PlannedTransactionDescription.SaveAssignment(id, category.CategoryId.Value, string.Empty, null, amount,
					(int)AccountTransactionDescription.AssignmentType.Assigned, 0);
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.lblDescription = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.lblAccount = new System.Windows.Forms.Label();
			this.cbAccount = new System.Windows.Forms.ComboBox();
			this.rbIncome = new System.Windows.Forms.RadioButton();
			this.rbExpense = new System.Windows.Forms.RadioButton();
			this.lblCategory = new System.Windows.Forms.Label();
			this.cbCategory = new System.Windows.Forms.ComboBox();
			this.lblAmount = new System.Windows.Forms.Label();
			this.tbAmount = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
			this.lblPeriode = new System.Windows.Forms.Label();
			this.cbPeriode = new System.Windows.Forms.ComboBox();
			this.lblFirstEvent = new System.Windows.Forms.Label();
			this.dtpFirstEvent = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.customPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.Controls.Add(this.lblDescription);
			this.customPanel.Controls.Add(this.tbDescription);
			this.customPanel.Controls.Add(this.lblAccount);
			this.customPanel.Controls.Add(this.cbAccount);
			this.customPanel.Controls.Add(this.rbIncome);
			this.customPanel.Controls.Add(this.rbExpense);
			this.customPanel.Controls.Add(this.lblCategory);
			this.customPanel.Controls.Add(this.cbCategory);
			this.customPanel.Controls.Add(this.lblAmount);
			this.customPanel.Controls.Add(this.tbAmount);
			this.customPanel.Controls.Add(this.lblPeriode);
			this.customPanel.Controls.Add(this.cbPeriode);
			this.customPanel.Controls.Add(this.lblFirstEvent);
			this.customPanel.Controls.Add(this.dtpFirstEvent);
			// 
			// lblDescription
			// 
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.AutoSize = true;
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Location = new System.Drawing.Point(8, 15);
			this.lblDescription.Text = Strings.LabelDescription;
			// 
			// tbDescription
			// 
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Location = new System.Drawing.Point(130, 12);
			this.tbDescription.MaxLength = 250;
			this.tbDescription.Size = new System.Drawing.Size(290, 20);
			this.tbDescription.TabIndex = 0;
			// 
			// lblAccount
			// 
			this.lblAccount.Name = "lblAccount";
			this.lblAccount.AutoSize = true;
			this.lblAccount.BackColor = System.Drawing.Color.Transparent;
			this.lblAccount.Location = new System.Drawing.Point(8, 45);
			this.lblAccount.Text = Strings.ColAccount;
			// 
			// cbAccount
			// 
			this.cbAccount.Name = "cbAccount";
			this.cbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAccount.Location = new System.Drawing.Point(130, 42);
			this.cbAccount.Size = new System.Drawing.Size(290, 21);
			this.cbAccount.TabIndex = 1;
			// 
			// rbIncome
			// 
			this.rbIncome.Name = "rbIncome";
			this.rbIncome.AutoSize = true;
			this.rbIncome.BackColor = System.Drawing.Color.Transparent;
			this.rbIncome.Location = new System.Drawing.Point(130, 72);
			this.rbIncome.TabIndex = 2;
			this.rbIncome.Text = Strings.LabelIncome;
			this.rbIncome.CheckedChanged += new System.EventHandler(this.rbIncome_CheckedChanged);
			// 
			// rbExpense
			// 
			this.rbExpense.Name = "rbExpense";
			this.rbExpense.AutoSize = true;
			this.rbExpense.BackColor = System.Drawing.Color.Transparent;
			this.rbExpense.Location = new System.Drawing.Point(250, 72);
			this.rbExpense.TabIndex = 3;
			this.rbExpense.Text = Strings.LabelExpense;
			this.rbExpense.CheckedChanged += new System.EventHandler(this.rbIncome_CheckedChanged);
			// 
			// lblCategory
			// 
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.AutoSize = true;
			this.lblCategory.BackColor = System.Drawing.Color.Transparent;
			this.lblCategory.Location = new System.Drawing.Point(8, 105);
			this.lblCategory.Text = Strings.ColCategory;
			// 
			// cbCategory
			// 
			this.cbCategory.Name = "cbCategory";
			this.cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCategory.Location = new System.Drawing.Point(130, 102);
			this.cbCategory.Size = new System.Drawing.Size(290, 21);
			this.cbCategory.TabIndex = 4;
			// 
			// lblAmount
			// 
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.AutoSize = true;
			this.lblAmount.BackColor = System.Drawing.Color.Transparent;
			this.lblAmount.Location = new System.Drawing.Point(8, 135);
			this.lblAmount.Text = Strings.ColAmount;
			// 
			// tbAmount
			// 
			this.tbAmount.Name = "tbAmount";
			this.tbAmount.Location = new System.Drawing.Point(130, 132);
			this.tbAmount.Size = new System.Drawing.Size(120, 20);
			this.tbAmount.TabIndex = 5;
			// 
			// lblPeriode
			// 
			this.lblPeriode.Name = "lblPeriode";
			this.lblPeriode.AutoSize = true;
			this.lblPeriode.BackColor = System.Drawing.Color.Transparent;
			this.lblPeriode.Location = new System.Drawing.Point(8, 165);
			this.lblPeriode.Text = Strings.String74;
			// 
			// cbPeriode
			// 
			this.cbPeriode.Name = "cbPeriode";
			this.cbPeriode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPeriode.Location = new System.Drawing.Point(130, 162);
			this.cbPeriode.Size = new System.Drawing.Size(180, 21);
			this.cbPeriode.TabIndex = 6;
			// 
			// lblFirstEvent
			// 
			this.lblFirstEvent.Name = "lblFirstEvent";
			this.lblFirstEvent.AutoSize = true;
			this.lblFirstEvent.BackColor = System.Drawing.Color.Transparent;
			this.lblFirstEvent.Location = new System.Drawing.Point(8, 195);
			this.lblFirstEvent.Text = Strings.LabelFirstEvent;
			// 
			// dtpFirstEvent
			// 
			this.dtpFirstEvent.Name = "dtpFirstEvent";
			this.dtpFirstEvent.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpFirstEvent.Location = new System.Drawing.Point(130, 192);
			this.dtpFirstEvent.Size = new System.Drawing.Size(120, 20);
			this.dtpFirstEvent.TabIndex = 7;
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(274, 250);
			this.btnOK.Size = new System.Drawing.Size(80, 26);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = Strings.ButtonOK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(362, 250);
			this.btnCancel.Size = new System.Drawing.Size(80, 26);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = Strings.ButtonCancel;
			// 
			// DlgPlannedTransaction
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(450, 284);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "DlgPlannedTransaction";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Strings.TitlePlannedTransaction;
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
