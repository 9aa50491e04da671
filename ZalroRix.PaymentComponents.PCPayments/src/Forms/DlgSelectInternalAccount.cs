/*
 * Shows the current mandator's active accounts in a searchable list and lets the user pick one,
 * returning its number, description, clearing number and holder address through public fields. On
 * load, the accounts are queried, their numbers are reformatted for display, and the rows are
 * bound through a DataView whose RowFilter shows only rows flagged in an added IsSelected column.
 * Typing in the search box re-flags rows by prefix match on the list's columns. Enter,
 * double-click or OK resolve the chosen text back to a stored Account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    public partial class DlgSelectInternalAccount : DlgParent
    {
        #region Public Members

        /// <summary>
        /// The caller reads these results after the dialog closes. They are set only when the
        /// selected text resolves to an account, so otherwise they keep their earlier values.
        /// </summary>
        public string SelectedAccountNr;
        public string SelectedDescription;
        public string SelectedBC;
        /// <summary>
        /// Index, in current view order, of the row last matched by GetSelectedAccount.
        /// </summary>
        public int SelectedRow;
        public string SelectedText;
        public readonly DlgZahlung DlgZahlung;
        public readonly DebitAccountType ShowTypes;

        /// <summary>
        /// Starts as an empty address, so callers get a non-null value even when no account was
        /// resolved.
        /// </summary>
        public AddressBase SelectedAccountHolderAddress { get; private set; }

        #endregion

        #region Constructor
        /// <summary>
        /// dlg is used only to create new accounts; types decides which account types the query
        /// returns.
        /// </summary>
        public DlgSelectInternalAccount(DlgZahlung dlg, DebitAccountType types)
        {
            InitializeComponent();
            // Built once here from all of the mandator's accounts, so the holder-address column
            // can look up each row by its AccountId. UpdateDataListView does not rebuild it.
            _accountById = Account.GetAccountsByMandatorId(UserContext.Instance.CurrentMandatorId).GetAccountById();

            DlgZahlung = dlg;
            ShowTypes = types;
            SelectedAccountHolderAddress = new AddressBase();

            // Yields an empty string when the row's AccountId is missing or not a Guid, or when it
            // is absent from _accountById, as for the blank row CreateView adds to an empty
            // result.
            olvColumnHolderAddr.AspectGetter = rowObj =>
                Guid.TryParse((((DataRowView)rowObj).Row["AccountId"].ToString()), out Guid accountId) &&
                _accountById.TryGetValue(accountId, out Account account) ?
                    account.GetHolderAddress().ToDisplayText(", ") : String.Empty;
            // A null BC and a clearing number that BankClearing does not know both show an empty
            // cell.
            olvColumnBankName.AspectGetter = (rowObj) =>
            {
                var row = ((DataRowView)rowObj).Row;
                if (row["BC"] != DBNull.Value)
                {
                    var bankClearingEntry = BankClearing.Instance.GetBankFromBC(Convert.ToString(row["BC"]));
                    if (bankClearingEntry != null)
                    {
                        return bankClearingEntry.Bankinstitut;
                    }
                }
                return String.Empty;
            };
            // Maps the stored integer type to its display text; DBNull shows an empty cell.
            olvColumnType.AspectGetter = (rowObj) =>
                {
                    var row = ((DataRowView) rowObj).Row;
                    if (row["Type"] != DBNull.Value)
                    {
                        return AccountListPanel.GetAccountTypeString((int) row["Type"]);
                    }
                    return String.Empty;
                };
            listViewDataSet.InitializeColumns();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Joins each account to its per-mandator link and keeps only rows that are active for the
        /// current mandator, ordered by account number.
        /// </summary>
        private DataTable GetActiveAccounts(string bankClearingNo, DebitAccountType type)
        {
            AccountQuery q = new AccountQuery(KindOfDB.TheDB);
            q.es.JoinAlias = "ac";

            AccountPerMandatorQuery amq = new AccountPerMandatorQuery(KindOfDB.TheDB);
            amq.es.JoinAlias = "acp";

            q.Select(q.Number,
                     q.PropNumber,
                     q.Bc,
                     q.Description,
                     q.HolderAddr1,
                     q.HolderAddr2,
                     q.HolderAddr3,
                     q.HolderAddr4,
                     q.Currency,
                     q.Balance,
                     q.ESRInfo,
                     q.FibuAccountNo,
                     q.Type,
            q.AccountId);
            q.InnerJoin(amq).On(q.AccountId == amq.AccountId);
            q.Where(amq.Active == 1);
            q.Where(amq.MandatorId == UserContext.Instance.CurrentMandatorId);

            // An empty or null clearing number adds no condition. CreateView always passes an
            // empty one, so every clearing number except the excluded "99999" is returned.
            if (!string.IsNullOrEmpty(bankClearingNo))
            {
                q.Where(q.Bc == bankClearingNo);
            }

            // DepositAndOther excludes BVR and Sight, and SightAndOther excludes BVR and Deposit.
            // Any DebitAccountType value not listed here adds no type condition.
            switch (type)
            {
                case DebitAccountType.Other:
                    q.Where(q.Type != DebitAccountType.BVR);
                    break;
                case DebitAccountType.Sight:
                    q.Where(q.Type == DebitAccountType.Sight);
                    break;
                case DebitAccountType.Deposit:
                    q.Where(q.Type == DebitAccountType.Deposit);
                    break;
                case DebitAccountType.Current:
                    q.Where(q.Type == DebitAccountType.Current);
                    break;
                case DebitAccountType.DepositAndOther:
                    q.Where(q.Type != DebitAccountType.BVR);
                    q.Where(q.Type != DebitAccountType.Sight);
                    break;
                case DebitAccountType.SightAndOther:
                    q.Where(q.Type != DebitAccountType.BVR);
                    q.Where(q.Type != DebitAccountType.Deposit);
                    break;
            }

            q.Where(q.Bc != "99999");
            q.OrderBy(q.Number.Ascending);

            return q.LoadDataTable();
        }

        /// <summary>
        /// Returns null when the query yields no table. Otherwise it returns a number-sorted view
        /// in which every row is flagged visible and account numbers are in display form.
        /// </summary>
        private DataView CreateView()
        {
            string bankClearingNo = "";

            var accountTable = GetActiveAccounts(bankClearingNo, ShowTypes);

            if (accountTable == null)
            {
                return null;
            }

            isSelectedColumn = new DataColumn("IsSelected", typeof(bool));
            accountTable.Columns.Add(isSelectedColumn);

            // An empty result still gets one row with all fields null, so the list shows one blank
            // line. Its AccountId reads as empty, so GetSelectedAccount resolves no account from
            // it.
            if (accountTable.Rows.Count == 0)
            {
                DataRow row = accountTable.NewRow();
                accountTable.Rows.Add(row);
            }

            foreach (DataRow row in accountTable.Rows)
            {
                row[isSelectedColumn] = true;

                string accountNo = row[Account.AccountNumberFieldName()].ToString();
                // ISO IBANs get their display grouping. Otherwise, only rows whose type parses to
                // 1 are reformatted; a null or non-numeric type counts as 0 and leaves the number
                // as stored.
                if (accountNo.IsIBAN() == IBANType.ISO)
                {
                    string format = IBANFunc.DisplayFormat(accountNo);
                    row[Account.AccountNumberFieldName()] = format;
                }
                else
                {
                    int accountType = 0;
                    int.TryParse(row[Account.AccountTypeFieldName()].ToString(), out accountType);
                    if (accountType == 1)
                    {
                        accountNo = ESRFunc.DisplayFormatPK(accountNo);
                        row[Account.AccountNumberFieldName()] = accountNo;
                    }
                }
            }
            // Commits the added flags and rewritten numbers, so the table holds no pending changes
            // when the view is built.
            accountTable.AcceptChanges();
            // RowFilter "IsSelected" keeps only rows whose flag is true, which lets FilterList
            // hide rows by clearing their flag.
            DataView dataView = new DataView(accountTable)
            {
                Sort = Account.AccountNumberFieldName(),
                RowFilter = "IsSelected"
            };

            return dataView;
        }

        /// <summary>
        /// The view must be bound before FillAutoCompleteSource runs, because that method reads the
        /// list's items, not the table.
        /// </summary>
        private void UpdateDataListView()
        {
            var dataView = CreateView();
            listViewDataSet.DataSource = dataView;
            FillAutoCompleteSource();
        }

        /// <summary>
        /// Every non-empty cell text of each listed row and column becomes a suggestion, so the
        /// suggestions reflect the rows listed at the time of the call.
        /// </summary>
        private void FillAutoCompleteSource()
        {
            comboBoxSearch.AutoCompleteCustomSource.Clear();
            for (int rowIndex = 0; rowIndex < listViewDataSet.Items.Count; rowIndex++)
            {
                for (int colIndex = 0; colIndex < listViewDataSet.Columns.Count; colIndex++)
                {
                    string text = listViewDataSet.Items[rowIndex].SubItems[colIndex].Text;
                    if (!string.IsNullOrEmpty(text))
                    {
                        comboBoxSearch.AutoCompleteCustomSource.Add(text);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps rows in which at least one column's display text starts with filter, ignoring
        /// case; an empty filter matches every row. For example, "ab" keeps a row whose number
        /// reads "AB12 ..." and hides a row where no cell starts with those letters.
        /// </summary>
        private void FilterList(string filter)
        {
            listViewDataSet.BeginUpdate();
            DataView dataView = (DataView)listViewDataSet.DataSource;
            // The filter is cleared first so the loop visits every row, including rows hidden by
            // the previous search. With the filter active, clearing a flag would drop that row
            // from the view during the loop and shift the indices.
            dataView.RowFilter = null;
            for (int rowIndex = 0; rowIndex < dataView.Count; rowIndex++)
            {
                DataRowView row = dataView[rowIndex];
                bool textIsFound = false;

                foreach (OLVColumn column in listViewDataSet.Columns)
                {
                    if (column.GetStringValue(row).StartsWith(filter, true, null))
                    {
                        textIsFound = true;
                        break;
                    }
                }
                row["IsSelected"] = textIsFound;
            }
            // Commits the flags before the filter is reapplied; EndUpdate then repaints the list
            // once.
            dataView.Table.AcceptChanges();
            dataView.RowFilter = "IsSelected";
            listViewDataSet.EndUpdate();
        }

        /// <summary>
        /// Only checks that the argument is non-blank; the match itself uses the SelectedText
        /// field. Returns the account reloaded from the database, or null for no match or a row
        /// without an AccountId.
        /// </summary>
        private Account GetSelectedAccount(string selectedText)
        {

            if (!string.IsNullOrWhiteSpace(selectedText))
            {
                var dataView = (DataView)listViewDataSet.DataSource;
                int rowIndex = -1;
                // The outer loop stops at the first matching row in view order.
                for (int rowIce = 0; rowIce < dataView.Count && rowIndex == -1; rowIce++)
                {
                    DataRowView row = dataView[rowIce];
                    foreach (var column in listViewDataSet.Columns)
                    {
                        if (((OLVColumn)column).GetStringValue(row).StartsWith(SelectedText, true, null))
                        {
                            rowIndex = rowIce;
                            break;
                        }
                    }
                }

                if (rowIndex != -1)
                {
                    SelectedRow = rowIndex;
                    // The same index addresses both the list item and the view row, which relies
                    // on the list showing rows in view order.
                    listViewDataSet.Items[rowIndex].Selected = true;

                    var accountId = dataView[rowIndex]["AccountId"].ToString();
                    if (!string.IsNullOrWhiteSpace(accountId))
                    {
                        Guid accountGuid = new Guid(accountId);
                        return Account.GetAccount(KindOfDB.TheDB, accountGuid);
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// On failure, the public results keep their previous values. The search box is set to
        /// selectedText in both cases.
        /// </summary>
        private void GetReturnDatas(string selectedText)
        {
            Account account = GetSelectedAccount(selectedText);
            if (account != null)
            {
                SelectedAccountNr = account.Number.Trim();
                SelectedDescription = account.Description.Trim();
                SelectedBC = account.Bc.Trim();

                SelectedAccountHolderAddress = account.GetHolderAddress();
            }

            comboBoxSearch.Text = selectedText;
        }

        #endregion

        #region Events

        /// <summary>
        /// Also handles the form's KeyDown. Enter with exactly one listed row takes that row's
        /// first-column text, fills the results and closes with OK. With zero or several rows, it
        /// only tries to resolve the current SelectedText and leaves the dialog open.
        /// </summary>
        private void comboBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (listViewDataSet.Items.Count == 1)
                {
                    SelectedText = listViewDataSet.Items[0].SubItems[0].Text;
                    GetReturnDatas(SelectedText);

                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    GetReturnDatas(SelectedText);
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Any key other than Enter, Left or Right stores the box text as SelectedText and
        /// refilters the list; those three keys leave the filter as it is.
        /// </summary>
        private void comboBoxSearch_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Left:
                case Keys.Right:
                    break;
                default:
                    SelectedText = comboBoxSearch.Text;
                    string filter = comboBoxSearch.Text;
                    FilterList(filter);
                    break;
            }
        }

        /// <summary>
        /// btnOK carries DialogResult.OK, so the form closes after this handler has filled the
        /// results from the typed text.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectedText = comboBoxSearch.Text;
            GetReturnDatas(SelectedText);
        }

        /// <summary>
        /// The first-column text is resolved by prefix match, so the account returned belongs to
        /// the first row in view order whose cell starts with that text.
        /// </summary>
        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            SelectedText = listViewDataSet.Items[listViewDataSet.SelectedItem.Index].SubItems[0].Text;
            GetReturnDatas(SelectedText);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// SelectedItem is null while nothing is selected, so deselecting a row leaves the search
        /// box unchanged.
        /// </summary>
        private void listViewDataSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewDataSet.SelectedItem != null)
            {
                comboBoxSearch.Text = listViewDataSet.Items[listViewDataSet.SelectedItem.Index].SubItems[0].Text;
                SelectedText = comboBoxSearch.Text;
            }
        }

        /// <summary>
        /// Focus goes to the search box so that typing starts filtering at once.
        /// </summary>
        private void DlgSelectDebitAccount_Shown(object sender, EventArgs e)
        {
            comboBoxSearch.Focus();
        }

        /// <summary>
        /// Asks DlgZahlung to create an account and return its text, reloads the list so the new
        /// row is present, then resolves that text.
        /// </summary>
        private void buttonNewAccount_Click(object sender, EventArgs e)
        {
            SelectedText = DlgZahlung.cbDebitAccounts1_EventNewAccount();
            
            UpdateDataListView();

            GetReturnDatas(SelectedText);
        }

        private void DlgSelectInternalAccount_Load(object sender, EventArgs e)
        {
            UpdateDataListView();
        }
        #endregion

        #region LocalMembers
        /// <summary>
        /// A Dictionary of <see cref="Account"/>s indexed by their AccountId. 
        /// </summary>
        private Dictionary<Guid, Account> _accountById;

        /// <summary>
        /// Flag column that CreateView adds to the table; it is replaced on each reload.
        /// </summary>
        DataColumn isSelectedColumn;
        #endregion
    }
}
