/*
 * An account picker built on a multi-column combo box that is linked to a read-only text box; most
 * getters read that text box rather than the selected row. The list is loaded once, when the
 * control first becomes visible or earlier when a selection is set. It comes from
 * Account.GetAccountsSortedForDropdown, filtered by bank clearing number, account types and the
 * ESR flag, so those properties must be set before the load. FillCombo builds a sorted copy with a
 * blank row, a display column and an optional trailing new-account entry. Choosing that entry asks
 * EventNewAccount for a number, reloads the list and selects it; choosing any other row raises
 * AccountSelectionChanged with the loaded Account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
	public class CBDebitAccounts : UserControl
	{
		public CBDebitAccounts()
		{
			InitializeComponent();
			// Sizes each of the three columns to the width of a sample account number string in
			// the control's font, plus 15 pixels, and replaces the widths set in
			// InitializeComponent; it runs after InitializeComponent so that the combo box already
			// exists.
			var size = CreateGraphics().MeasureString("CH65 0023 0230 1111 1111 P", Font, int.MaxValue, StringFormat.GenericTypographic);
			var columnWidth = (int)size.Width + 15;
			Combobox.ColumnWidths = $"{columnWidth};{columnWidth};{columnWidth}";
		}

		private bool addNewAccountMember = true;
		private DebitAccountType showTypes = DebitAccountType.All;
		private bool showAccountsWithEsrInfo = true;

		public event EventNewAccount EventNewAccount;
		public event AccountSelectionChangedHandler AccountSelectionChanged;

		private string bankClearingNo;
		/// <summary>
		/// Set once the list has been loaded by CBDebitAccounts_VisibleChanged or by EnsureFilled;
		/// after that the list is reloaded only by calls to FillCombo.
		/// </summary>
		private bool initialized = false;

		public Guid SelectedAccountId
		{
			get
			{
				if (!Utilities.DesignMode())
				{
					// Compares the text box text with each row's stored number and also with that
					// number passed through multiColumnComboBox1_FormatItem, because the box may
					// show either form; the first match's id is returned, and no match gives
					// Guid.Empty.
					foreach (DataRowView row in multiColumnComboBox1.Items)
					{
                        string shownNumber = row.Row[Account.AccountNumberFieldName()].ToString();
                        multiColumnComboBox1_FormatItem(ref shownNumber, 0, row);
                        if (row.Row[Account.AccountNumberFieldName()].ToString() == multiColumnComboBox1.LinkedTextBox.Text || shownNumber == multiColumnComboBox1.LinkedTextBox.Text)
                        {
                            Guid accId = new Guid();
                            Utilities.GuidTryParse(row.Row[Account.AccountIdFieldName()].ToString(), out accId);
                            return accId;
                        }
                    }
				}
				return Guid.Empty;
			}
			set
			{
				if (Utilities.DesignMode())
                    return;
                // A real id loads the list early if it has not been loaded yet; Guid.Empty skips
                // that load and just selects the first row when there is one.
                EnsureFilled(value != Guid.Empty);
                if (multiColumnComboBox1.Items.Count > 0)
                    multiColumnComboBox1.SelectedIndex = 0;

                DataTable data = null;
				if (value != Guid.Empty)
                {
                    // Clearing the selection lets the check below tell whether SelectItemId found
                    // the account; neither this change nor the one above is vetoed, so
                    // AccountSelectionChanged may be raised for them.
                    multiColumnComboBox1.SelectedIndex = -1;
                    SelectItemId(value);
                    if (multiColumnComboBox1.SelectedIndex < 0)
                    {
                        // The account is not in the loaded list, so it is queried on its own with
                        // the same filters, and only a result of exactly one row is added.
                        Account.GetAccountsSortedForDropdown(out data, value, bankClearingNo, ShowTypes, showAccountsWithEsrInfo);
                        if (data.Rows.Count == 1)
                        {
                            DataTable dt = (DataTable)multiColumnComboBox1.DataSource;
                            // ImportRow appends the row at the end, so it is copied into a new row
                            // and the original is removed; the copy is inserted at index 0 and
                            // selected while events are vetoed, so no AccountSelectionChanged is
                            // raised for it.
                            dt.ImportRow(data.Rows[0]);
                            DataRow oldRow = dt.Rows[dt.Rows.Count - 1];
                            DataRow newRow = dt.NewRow();
                            newRow.ItemArray = oldRow.ItemArray;
                            vetoSelectionChanged_Event = true;
                            dt.Rows.Remove(oldRow);
                            dt.Rows.InsertAt(newRow, 0);
                            multiColumnComboBox1.SelectedIndex = 0;
                            vetoSelectionChanged_Event = false;
                        }
                    }
                }
            }
        }

		public System.Windows.Forms.ComboBox.ObjectCollection Accounts
		{
			get { return multiColumnComboBox1.Items; }
		}

        [Category("Appearance"), Description("Gets or sets the name in the text box")]
        public string SelectedAccountCurrency
        {
            get
            {
                // Looks up the currency by whatever the linked text box shows, not by the selected
                // row's id.
                if (!Utilities.DesignMode())
                    return Account.GetCurrencyFromAccount(KindOfDB.PmUserData, multiColumnComboBox1.LinkedTextBox.Text);
                else
                    return string.Empty;
            }
        }

        public string SelectedAccount
        {
            get
            {
                if (!Utilities.DesignMode())
                    return multiColumnComboBox1.LinkedTextBox.Text;
                else
                    return string.Empty;
            }
            set
            {
                // Loads the list early only for a non-empty value outside design mode, then
                // selects the first row as the fallback in case nothing below matches.
                EnsureFilled(!string.IsNullOrEmpty(value) && !Utilities.DesignMode());
                if (multiColumnComboBox1.Items.Count > 0)
                    multiColumnComboBox1.SelectedIndex = 0;
                if (value.ToString().Length > 0)
                {
                    DataTable data = null;
                    string parsedValue = value;
                    string displayFormatValue = ESRFunc.DisplayFormatPK(value);
                    // A Swiss IBAN is looked up in transfer form; for clearing number 9000, the
                    // other form compared is the nine characters at offset 12 of that transfer
                    // form, passed through ESRFunc.DisplayFormatPK.
                    if (IBANFunc.IsIBAN(value) == IBANType.Swiss)
                    {
                        parsedValue = IBANFunc.TransferFormat(value);
                        if (IBANFunc.ExtractClearing(value)=="9000")
                            displayFormatValue = ESRFunc.DisplayFormatPK(parsedValue.Substring(12,9));
                    }
                    multiColumnComboBox1.SelectedIndex = -1;
                    // SelectItem accepts either form because FillCombo rewrites ESR numbers into
                    // DisplayFormatPK form.
                    SelectItem(parsedValue, displayFormatValue);
                    if (multiColumnComboBox1.SelectedIndex < 0)
                    {
                        // Works as in SelectedAccountId's setter, but the query uses the value as
                        // it was passed in, not its parsed form.
                        Account.GetAccountsSortedForDropdown(out data, value, bankClearingNo, ShowTypes, showAccountsWithEsrInfo);
                        if (data.Rows.Count == 1)
                        {
                            DataTable dt = (DataTable)multiColumnComboBox1.DataSource;
                            dt.ImportRow(data.Rows[0]);
                            DataRow oldRow = dt.Rows[dt.Rows.Count - 1];
                            DataRow newRow = dt.NewRow();
                            newRow.ItemArray = oldRow.ItemArray;
                            vetoSelectionChanged_Event = true;
                            dt.Rows.Remove(oldRow);
                            dt.Rows.InsertAt(newRow, 0);
                            multiColumnComboBox1.SelectedIndex = 0;
                            vetoSelectionChanged_Event = false;
                        }
                    }
                }
            }
        }

        public MultiColumnComboBox Combobox
        {
            get { return multiColumnComboBox1; }
        }

        public bool AddNewAccountMember
        {
            get
            {
                return addNewAccountMember;
            }
            set
            {
                addNewAccountMember = value;
            }
        }

        public bool ShowAccountsWithEsrInfo
        {
            get
            {
                return showAccountsWithEsrInfo;
            }
            set
            {
                showAccountsWithEsrInfo = value;
            }
        }

        public DebitAccountType ShowTypes
        {
            get
            {
                return showTypes;
            }
            set
            {
                showTypes = value;
            }
        }

        public string BankClearingNo
        {
            get
            {
                return bankClearingNo;
            }
            set
            {
                bankClearingNo = value;
            }
        }

       private void CBDebitAccounts_Load(object sender, EventArgs e)
        {

        }

       /// <summary>
       /// Set only while an extra account row is moved to the top and selected, so that this move
       /// raises no selection events.
       /// </summary>
       private bool vetoSelectionChanged_Event = false;
                                                      
        /// <summary>
        /// Formats only column 0, the account number: every number goes through
        /// IBANFunc.DisplayFormat, and rows whose column 3 parses to 1 also go through
        /// ESRFunc.DisplayFormatPK, while a column 3 that does not parse counts as 0;
        /// SelectedAccountId's getter calls it to rebuild the shown text.
        /// </summary>
        private void multiColumnComboBox1_FormatItem(ref string item, int index, DataRowView row)
        {
            if (index == 0)
            {
                int accontType = 0;
                int.TryParse(row[3].ToString(), out accontType);
                item = IBANFunc.DisplayFormat(item);
                if (accontType == 1) // if Type = ESR
                {
                    item = ESRFunc.DisplayFormatPK(item);
                }
            }
        }

        /// <summary>
        /// Runs the same new-account flow as picking the trailing entry, and does nothing when no
        /// handler is attached.
        /// </summary>
        public void FireEventNewAccount()
        {
            string accountNumber = "";
            if (EventNewAccount != null)
            {
                // The handler returns the new account's number, which is selected only after
                // FillCombo has reloaded the list so that the account is in it.
                accountNumber = EventNewAccount();
                FillCombo();
                SelectedAccount = accountNumber;
            }
        }

        private void multiColumnComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Utilities.DesignMode())
                return;
            if (vetoSelectionChanged_Event)
                return;
            if (multiColumnComboBox1.SelectedItem != null)
            {
                DataRowView dataRowView = (DataRowView)multiColumnComboBox1.SelectedItem;
                // The trailing new-account entry has no id, so it is recognised by its number
                // text; with no handler attached, that entry simply stays selected.
                if (dataRowView.Row[Account.AccountNumberFieldName()].ToString() == Strings.String18) // new entry
                {
                    string accountNumber = "";
                    if (EventNewAccount != null)
                    {
                        accountNumber = EventNewAccount();
                        FillCombo();
                        SelectedAccount = accountNumber;
                    }
                }
                else
                {
                    Guid accId = new Guid();
                    // Rows whose id does not parse raise no event; for the others, the account is
                    // loaded with Account.GetAccount and passed on.
                    if (AccountSelectionChanged != null && dataRowView[Account.AccountIdFieldName()] != null && Utilities.GuidTryParse(dataRowView.Row[Account.AccountIdFieldName()].ToString(), out accId))
                    {
                        Account sentAccount = Account.GetAccount(KindOfDB.PmUserData, accId);
                        AccountSelectionChanged(sentAccount);
                    }
                }
            }
            else
                if (AccountSelectionChanged != null)
                    AccountSelectionChanged(null);
        }

        /// <summary>
        /// A selection set before the control was first shown (in a form's Load, where Mono has not
        /// yet raised VisibleChanged) loads the list first, so the selection is not lost when the
        /// list is loaded afterwards. The properties set before then apply as with the first show.
        /// </summary>
        private void EnsureFilled(bool selecting)
        {
            if (selecting && !initialized)
            {
                FillCombo();
                initialized = true;
            }
        }

        private void CBDebitAccounts_VisibleChanged(object sender, EventArgs e)
        {
            // Loads the list the first time the control becomes visible at run time; later changes
            // to BankClearingNo, ShowTypes or ShowAccountsWithEsrInfo take effect only after a
            // FillCombo call.
            if (Visible && !Utilities.DesignMode() && !initialized)
            {
                FillCombo();
                initialized = true;
            }
        }

        private void SelectItem(string value1, string value2)
        {
            // The first row whose number equals either form wins, and no match leaves the
            // selection where the caller put it.
            foreach (DataRowView drv in multiColumnComboBox1.Items)
            {
                if (drv.Row[Account.AccountNumberFieldName()].ToString() == value1 || drv.Row[Account.AccountNumberFieldName()].ToString() == value2)
                {
                    multiColumnComboBox1.SelectedItem = drv;
                    break;
                }
            }
        }

        private void SelectItemId(Guid value)
        {
            foreach (DataRowView drv in multiColumnComboBox1.Items)
            {
                if (drv.Row[Account.AccountIdFieldName()].ToString() == value.ToString())
                {
                    multiColumnComboBox1.SelectedItem = drv;
                    break;
                }
            }
        }

        public void FillCombo()
        {
            DataTable dtAccounts = null;
            // Queries with a null number, where the setters pass one, together with the current
            // clearing number, type and ESR filters.
            Account.GetAccountsSortedForDropdown(out dtAccounts, (string)null, bankClearingNo, ShowTypes, showAccountsWithEsrInfo);

            DataRow dataRow;
            dataRow = dtAccounts.NewRow(); // empty - new row for projects without accounts
            dtAccounts.Rows.Add(dataRow);

            bool hasTotalRows = false;
            if (dtAccounts.Rows.Count > 0)
                hasTotalRows = true;
            else
            {
                dataRow = dtAccounts.NewRow();
                dataRow[Account.AccountNumberFieldName()] = Strings.String20;
                dtAccounts.Rows.Add(dataRow);
                if (addNewAccountMember)
                {
                    dataRow = dtAccounts.NewRow();
                    dataRow[Account.AccountNumberFieldName()] = Strings.String18;
                    dtAccounts.Rows.Add(dataRow);
                }
            }
            foreach (DataRow row in dtAccounts.Rows)
            {
                int accontType = 0;
                int.TryParse(row[Account.AccountTypeFieldName()].ToString(), out accontType);
                // ESR accounts that are not Swiss IBANs have their number rewritten in place into
                // DisplayFormatPK form, so that form is what ValueMember and the text comparisons
                // see.
                if (accontType == 1)// if Type = ESR
                {
                    string account = row[Account.AccountNumberFieldName()].ToString();
                    if (IBANFunc.IsIBAN(account) != IBANType.Swiss)
                    {
                        account = ESRFunc.DisplayFormatPK(account);
                        row[Account.AccountNumberFieldName()] = account;
                    }
                }
            }
            // The sorted view is copied into a new table so that the bound list follows the sort
            // order; the display column exists only in that copy, and rows with a null number keep
            // a null display value.
            DataView defaultView = new DataView(dtAccounts);
            defaultView.Sort = Account.AccountNumberFieldName();
            DataTable sortedCopy = CreateTable(defaultView);
            sortedCopy.Columns.Add("DisplayFormat");
            for (int i = 0; i < sortedCopy.Rows.Count; i++)
            {
                object obj = sortedCopy.Rows[i][Account.AccountNumberFieldName()];
                if (obj != DBNull.Value && obj != null)
                    sortedCopy.Rows[i]["DisplayFormat"] = IBANFunc.DisplayFormat((string)obj);
            }

            // Added after sorting so that the new-account entry stays at the end of the list.
            if (hasTotalRows && addNewAccountMember)
            {
                dataRow = sortedCopy.NewRow();
                dataRow[Account.AccountNumberFieldName()] = Strings.String18;
                sortedCopy.Rows.Add(dataRow);
            }
            multiColumnComboBox1.DataSource = sortedCopy; // needed for SelectedIndexChanged when only one Row
            // Rows show the IBAN display form, while their value stays the stored number.
            multiColumnComboBox1.DisplayMember = "DisplayFormat";
            multiColumnComboBox1.ValueMember = Account.AccountNumberFieldName();
        }

        /// <summary>
        /// Copies a view's rows, in view order, into a table with the same columns; an empty view
        /// gives an empty table. If copying a value throws, the error is logged and the row is
        /// still added, with any uncopied columns left at their defaults; a null view throws
        /// ArgumentNullException.
        /// </summary>
        public static DataTable CreateTable(DataView obDataView)
        {
            if (obDataView == null)
            {
                throw new ArgumentNullException("DataView", "Invalid DataView object specified");
            }
            DataTable returnTable = obDataView.Table.Clone();
            int recordIndex = 0;
            string[] mCols = new string[returnTable.Columns.Count];
            foreach (DataColumn col in returnTable.Columns)
            {
                mCols[recordIndex++] = col.ColumnName;
            }
            IEnumerator enumer = obDataView.GetEnumerator();
            while (enumer.MoveNext())
            {
                DataRowView drv = (DataRowView)enumer.Current;
                DataRow dr = returnTable.NewRow();
                try
                {
                    foreach (string str in mCols)
                    {
                        dr[str] = drv[str];
                    }
                }
                catch (Exception e)
                {
                    Utilities.LogException(e);
                }
                returnTable.Rows.Add(dr);
            }
            return returnTable;
        }

        private IContainer components;
        private MultiColumnComboBox multiColumnComboBox1;
        private TextBox textBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The read-only textBox1 is the linked text box on column 0 that SelectedAccount,
        /// SelectedAccountId and SelectedAccountCurrency read; the 160-pixel column widths set here
        /// are replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CBDebitAccounts));
            textBox1 = new TextBox();
            multiColumnComboBox1 = new MultiColumnComboBox();
            SuspendLayout();
            resources.ApplyResources(textBox1, "textBox1");
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.TabStop = false;
            multiColumnComboBox1.AutoComplete = false;
            multiColumnComboBox1.AutoCompleteMode = AutoCompleteMode.Suggest;
            multiColumnComboBox1.AutoCompleteSource = AutoCompleteSource.ListItems;
            multiColumnComboBox1.AutoDropdown = true;
            multiColumnComboBox1.BackColorEven = Color.White;
            multiColumnComboBox1.BackColorOdd = Color.White;
            multiColumnComboBox1.ColumnNames = "Number;Description;HolderAddr1";
            multiColumnComboBox1.ColumnWidthDefault = 100;
            multiColumnComboBox1.ColumnWidths = "160;160;160";
            resources.ApplyResources(multiColumnComboBox1, "multiColumnComboBox1");
            multiColumnComboBox1.DrawMode = DrawMode.OwnerDrawVariable;
            multiColumnComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            multiColumnComboBox1.FormattingEnabled = true;
            multiColumnComboBox1.LinkedColumnIndex = 0;
            multiColumnComboBox1.LinkedTextBox = textBox1;
            multiColumnComboBox1.Name = "multiColumnComboBox1";
            multiColumnComboBox1.SelectedIndexChanged += new EventHandler(multiColumnComboBox1_SelectedIndexChanged);
            multiColumnComboBox1.FormatItem += new FormatItem(multiColumnComboBox1_FormatItem);
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(textBox1);
            Controls.Add(multiColumnComboBox1);
            Name = "CBDebitAccounts";
            Load += new EventHandler(CBDebitAccounts_Load);
            VisibleChanged += new EventHandler(CBDebitAccounts_VisibleChanged);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
