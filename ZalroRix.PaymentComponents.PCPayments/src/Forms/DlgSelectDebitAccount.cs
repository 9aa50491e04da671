#region References

using System;
using System.Data;

using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Managers;
using File = System.IO.File;
using System.Collections.Generic;
using System.Linq;
using SELLAZA.CoreLib;

#endregion

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Dialog zur Auswahl des Sollkontos.
    /// Dieser Dialog zeigt nur die Konten an die dem Mandanten persönlich zugeordnet sind. 
    /// </summary>
    public partial class DlgSelectDebitAccount : DlgParent
    {
        #region Private Members
        private Dictionary<Guid, Account> _accountById;
        private DataColumn isSelectedColumn;
        #endregion

        #region Public Members
        /// <summary>
        /// Die ausgewählte Kontonummer.
        /// </summary>
        public String SelectedAccountNr;
        public String SelectedDescription;
        /// <summary>
        /// Die Zeile der ausgewählten Kontonummer.
        /// </summary>
        public int SelectedRow;
        public readonly DlgZahlung DlgZahlung;
        public readonly DebitAccountType ShowTypes;
        public String SelectedText = "";
        private Dictionary<string, Guid> _acccountIdByAccountNr = new Dictionary<string, Guid>();
        #endregion

        #region Constructor 

        /// <summary>
        /// Initialisiert eine neue Instanz der DlgSelectDebitAccount-Klasse.
        /// </summary>
        public DlgSelectDebitAccount(DlgZahlung dlg, DebitAccountType types)
        {
            InitializeComponent();
            // Loaded once per dialog and used only by the holder address column. Accounts missing
            // from this map show an empty address.
            _accountById = Account.GetAccountsByMandatorId(UserContext.Instance.CurrentMandatorId).GetAccountById();
            DlgZahlung = dlg;
            ShowTypes = types;
            olvColumnHolderAddr.AspectGetter = rowObj =>
            {
                DataRow dataRow = ((DataRowView)rowObj).Row;
                // The AccountId column holds a string. The empty placeholder row and unknown ids
                // fall through to an empty address.
                if (Guid.TryParse(dataRow["AccountId"].ToString(), out var accountId ) && _accountById.TryGetValue(accountId, out var account))
                {
                    return account.GetHolderAddress().ToDisplayText(", ");
                }

                return string.Empty;
            };
            olvColumnBankName.AspectGetter = rowObj =>
            {
                DataRow dataRow = ((DataRowView)rowObj).Row;
                if (dataRow["BC"] != DBNull.Value)
                {
                    BankClearingEntry bank = BankClearing.Instance.GetBankFromBC(Convert.ToString(dataRow["BC"]));
                    if (bank != null)
                    {
                        return bank.Bankinstitut;
                    }
                }
                return string.Empty;
            };

            olvColumnType.AspectGetter = rowObj =>
            {
                DataRow dataRow = ((DataRowView)rowObj).Row;
                if (dataRow["Type"] != DBNull.Value)
                {
                    // The unboxing cast needs the Type column to hold a boxed int. Any other
                    // stored type throws InvalidCastException.
                    return AccountListPanel.GetAccountTypeString((int)dataRow["Type"]);
                }
                return string.Empty;
            };
            listViewDataSet.InitializeColumns(); // Customizing von ListView 
        }
        
        #endregion
       
        #region Private Methods for data

        /// <summary>
        /// Ermittelt alle aktiven Konten des aktuellen Mandanten,
        /// optional eingeschränkt auf ein Bankenclearing und auf die gewünschten Kontotypen.
        /// </summary>
        /// <returns>return DataTable</returns>
        private DataTable GetActiveAccounts(string bankClearingNo, DebitAccountType type)
        {
            AccountQuery acct = new AccountQuery(KindOfDB.PmUserData);
            acct.es.JoinAlias = "ac";
            // The inner join keeps only accounts linked to the current mandator, and only where
            // that link is flagged active.
            AccountPerMandatorQuery acctPerMandtor = new AccountPerMandatorQuery(KindOfDB.PmUserData);
            acctPerMandtor.es.JoinAlias = "acp";

            acct.Select
                (
                    acct.Number,
                    acct.PropNumber,
                    acct.Bc,
                    acct.Description,
                    acct.HolderAddr1,
                    acct.HolderAddr2,
                    acct.HolderAddr3,
                    acct.HolderAddr4,
                    acct.Currency,
                    acct.Balance,
                    acct.ESRInfo,
                    acct.FibuAccountNo,
                    acct.Type,
                    acct.AccountId
                );
            acct.InnerJoin(acctPerMandtor).On(acct.AccountId == acctPerMandtor.AccountId);
            acct.Where(acctPerMandtor.Active == 1);
            acct.Where(acctPerMandtor.MandatorId == UserContext.Instance.CurrentMandatorId );
           
            // An empty clearing number adds no clearing condition. CreateView always passes one.
            if (!string.IsNullOrEmpty(bankClearingNo))
                acct.Where(acct.Bc == bankClearingNo);

            // Each case adds AND conditions. A DebitAccountType value not listed here adds no type
            // condition.
            switch (type)
            {
                case DebitAccountType.Normal:
                    acct.Where(acct.Type != (int)DebitAccountType.Cash);
                    break;

                case DebitAccountType.BankOnly:
                    acct.Where(acct.Type == (int)DebitAccountType.Bank);
                    break;

                case DebitAccountType.EsrOnly:
                    acct.Where(acct.Type == (int)DebitAccountType.Post);
                    break;

                case DebitAccountType.SepaOnly:
                    acct.Where(acct.Type == (int)DebitAccountType.EuroAccount);
                    break;

                case DebitAccountType.NoSepa:
                    acct.Where(acct.Type != (int)DebitAccountType.Cash);
                    acct.Where(acct.Type != (int)DebitAccountType.EuroAccount);
                    break;

                case DebitAccountType.NoEsrOrSepa:
                    acct.Where(acct.Type != (int)DebitAccountType.Cash);
                    acct.Where(acct.Type != (int)DebitAccountType.Post);
                    break;

                case DebitAccountType.NoSepaNoInternational:
                    acct.Where(acct.Type != (int)DebitAccountType.Cash);
                    acct.Where(acct.Type != (int)DebitAccountType.EuroAccount);
                    // Both Like terms are joined by OR into one condition, so any number starting
                    // with LI or CH passes, together with the type conditions above.
                    acct.Where(acct.Number.Like("LI%") | acct.Number.Like("CH%"));
                    break;
            }

            // Clearings nirgends anzeigen
            acct.Where(acct.Bc != "99999");


            // This order is only the load order. The DataView returned by CreateView sorts again
            // on the reformatted account number.
            acct.OrderBy(acct.Number.Ascending);

            return acct.LoadDataTable();
        }

        #endregion

        #region ListView Methods.

        /// <summary>
        /// Ein Private Methode welche eine DataView erstellt.
        /// </summary>
        /// <returns>return DataView</returns>
        private DataView CreateView()
        {
            string bankClearingNo = "";  // aktuell suche ueber alle Konten 
            DataTable table = GetActiveAccounts(bankClearingNo, ShowTypes);

            // No data available
            if (table == null)
                return null;

            // Create column "select" with default value for selected all
            isSelectedColumn = new DataColumn("IsSelected", typeof(bool));
            // The flag is added after loading, so every row starts with null. Rows are set to true
            // further down only when they have an AccountId, and the placeholder row stays null.
            table.Columns.Add(isSelectedColumn);

            // Create an empty record if data table has no row.
            if (table.Rows.Count == 0)
            {
                // The placeholder row has every field null. It holds no AccountId, so it never
                // enters the number-to-id map.
                DataRow dataRow = table.NewRow();
                table.Rows.Add(dataRow);
            }

            _acccountIdByAccountNr.Clear();
            if (table.Rows != null && 
                table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    var accountId = row["AccountId"].ToString();
                    if (!string.IsNullOrWhiteSpace(accountId))
                    {
                        // A non-empty id that is not a valid Guid throws FormatException here.
                        var accountIdAsGuid = new Guid(accountId);
                        // text hinterlegen
                        row[isSelectedColumn] = true;
                        var accountNrStr = row[Account.AccountNumberFieldName()].ToString();
                        // Numbers are rewritten into display format, and that same text is the map
                        // key. SelectedText must therefore be in display format to be found later.
                        if (IBANFunc.IsIBAN(accountNrStr) == IBANType.WithValidCheckSum)
                        {
                            string accountNr = IBANFunc.DisplayFormat(accountNrStr);
                            row[Account.AccountNumberFieldName()] = accountNr;
                            // A display number that appears twice keeps the id of the last row.
                            _acccountIdByAccountNr[accountNr] = accountIdAsGuid;
                        }
                        else
                        {
                            var accountNr = accountNrStr;
                            int accountType = 0;
                            // If the type does not parse, accountType stays 0 and the row gets no
                            // ESR formatting.
                            int.TryParse(row[Account.AccountTypeFieldName()].ToString(), out accountType);
                            if (accountType == (int)DebitAccountType.Post)
                            {
                                // Allow the search for the PK without a fixed format of ESR numbers with "-" and " " in it. E.g. "01-724-2"
                                accountNr = ESRFunc.DisplayFormatPK(accountNr);
                                row[Account.AccountNumberFieldName()] = accountNr;
                            }
                            _acccountIdByAccountNr[accountNr] = accountIdAsGuid;
                        }
                    }
                }
            }

            // Commits the rewritten numbers and flags so the rows are Unchanged before the view is
            // built.
            table.AcceptChanges();

            // Only rows whose IsSelected is true are shown, sorted by the display-formatted
            // number.
            return new DataView(table) { Sort = Account.AccountNumberFieldName(), RowFilter ="IsSelected" }; ;
        }

        /// <summary>
        /// Updates the data listview.
        /// </summary>
        private void UpdateDataListView()
        {
            // Create DataView.
            DataView dataView = CreateView();

            // Result:
            listViewDataSet.DataSource = dataView;

            // Add a new item in the combo box source for "search values".
            FillAutoCompleteSource();
        }

        /// <summary>
        /// Gets the selected account number.
        /// </summary>
        /// <returns></returns>
        private string GetSelectedAccountId()
        {
            // Returns the display-formatted account number of the selected row, not an id. It
            // returns empty when nothing is selected or the number is blank.
            if (listViewDataSet.SelectedItem != null
                && listViewDataSet.SelectedItem.Index >= 0)
            {
                var dataRow = ((DataRowView)listViewDataSet.SelectedObject).Row;
                if (dataRow != null)
                {
                    var accountNo = dataRow[Account.AccountNumberFieldName()] as string;
                    if (!string.IsNullOrWhiteSpace(accountNo))
                    {
                        return accountNo;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the auto complete source of the search combo box with all values of the list.
        /// </summary>
        private void FillAutoCompleteSource()
        {
            // Clear current items in combo list.
            comboBoxSearch.AutoCompleteCustomSource.Clear();

            // Get all column values.
            for (int indexRow = 0; indexRow < listViewDataSet.Items.Count; indexRow++)
            {
                // Reads the items currently in the list, so after filtering only matching rows
                // feed the suggestions. Repeated texts are added again.
                for (int indexColumn = 0; indexColumn < listViewDataSet.Columns.Count; indexColumn++)
                {
                    string privateText = listViewDataSet.Items[indexRow].SubItems[indexColumn].Text;

                    // Skip empty strings.
                    if (!string.IsNullOrEmpty(privateText))
                    {
                        // Add item
                        comboBoxSearch.AutoCompleteCustomSource.Add(privateText);
                    }
                }
            }
        }

        /// <summary>
        /// FilterList
        /// </summary>
        /// <param name="filter">The Filter.</param>
        private void FilterList(string filter)
        {
            listViewDataSet.BeginUpdate();

            // Get datasource
            DataView dataView = (DataView)listViewDataSet.DataSource;

            // ALLE Werte müssen geprüft werden 
            dataView.RowFilter = null;

            // The list view will be synchronized through the DataView class indexer.
            for (int index = 0; index < dataView.Count; index++)
            {
                // The get accessor is called several time. 
                // Therefore caching of the indexer should accelerate the query.
                DataRowView view = dataView[index];

                // Get all values off the row and test, if it begins with the filter string.
                bool isSelected = false;
                foreach (OLVColumn column in (listViewDataSet.Columns))
                {
                    // Case-insensitive prefix test in the current culture. An empty filter matches
                    // every row, the placeholder row included.
                    if (column.GetStringValue(view).StartsWith(filter, true, null))
                    {
                        isSelected = true;
                        break;
                    }
                }

                // Set the flag.
                view["IsSelected"] = isSelected;
            }

            //  Commit the changes to the data.
            dataView.Table.AcceptChanges();

            // Reapplied only after the flags are committed, so the view shows just the rows
            // flagged in this pass.
            dataView.RowFilter = "IsSelected";
            listViewDataSet.EndUpdate();
        }

        /// <summary>
        /// Finds the first view row where any column equals SelectedText (exact) or starts with it,
        /// ignoring case. When nothing matches, the Selected fields keep their old values and it
        /// returns false.
        /// </summary>
        private bool SetResult(bool exactMatch)
        {
            DataView dataView = (DataView)listViewDataSet.DataSource;

            // "DataView.IndexOf(value)" can only retrieve the primarily sorted column.
            int index = -1;
            for (int i = 0; i < dataView.Count; i++)
            {
                var view = dataView[i];
                // Get all values off the row and test, if it matches the selected text.
                foreach (OLVColumn column in (listViewDataSet.Columns))
                {
                    var viewVal = column.GetStringValue(view);
                    if ((exactMatch && viewVal == SelectedText) || (!exactMatch && viewVal.StartsWith(SelectedText, true, null)))
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1)
                {
                    break;
                }
            }
            if (index != -1)
            {
                SelectedRow = index;

                DataRowView row = dataView[index];
                SelectedAccountNr = Convert.ToString(row["Number"]);
                SelectedDescription = Convert.ToString(row["Description"]);

                // Relies on list items being in view order. Selecting the item raises
                // SelectedIndexChanged, which replaces the search text and SelectedText with the
                // full account number.
                listViewDataSet.Items[index].Selected = true;
            }


            return index != -1;
        }
        #endregion

        #region Event handler
        /// <summary>
        /// The key down event handler of the combo box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Key event arguments.</param>
        private void comboBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // With one visible item, Enter takes it whatever was typed. SubItems[0] is the
                    // number column.
                    if (listViewDataSet.Items.Count == 1)
                    {
                        SelectedText = listViewDataSet.Items[0].SubItems[0].Text;
                        SetResult(true);
                        CloseDialogAndSetResultToOk();
                    }
                    else if (SelectedText.IsVisible() && SetResult(exactMatch: true))
                    {
                        CloseDialogAndSetResultToOk();
                    }
                    break;
                case Keys.Escape:
                    // This handler is also wired to the form's KeyDown, so Escape cancels from any
                    // control.
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        private bool IgnoreTextChanged { get; set; } = false;
        private void ComboBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Flag to ignore this trigger.
            if (this.IgnoreTextChanged)
                return;
            // Guards against the combo text being changed while the list is filtered.
            IgnoreTextChanged = true;
            try
            {
                // Text from combo box.
                SelectedText = comboBoxSearch.Text;

                // Now call the filter method.
                string value = comboBoxSearch.Text;
                FilterList (value);
            }
            finally
            {
                IgnoreTextChanged = false;
            }
        }

        /// <summary>
        /// OK click event-handler of this dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK has DialogResult OK. Conversion runs before SetResult, so it looks up the
            // typed text or else the account number from an earlier selection.
            SelectedText = comboBoxSearch.Text;
            if (!ConvertAddressIfRequired())
            {
                return;
            }
            // Search value and set result.
            SetResult(false);
        }

        private bool ConvertAddressIfRequired()
        {
            // Adresse in AccountAddress konvertieren falls die line3 und lin4 nicht mehr verwendet werden.
            bool convertedSuccessfully = false; ;
            // The typed text is tried first, then the last selected number. Both must equal a
            // display-formatted number from the current list.
            if (!string.IsNullOrEmpty(SelectedText) && _acccountIdByAccountNr.ContainsKey(SelectedText))
            {
                convertedSuccessfully = AccountAddressConversionManager.Convert(_acccountIdByAccountNr[SelectedText]);
            }
            else if (!string.IsNullOrEmpty(SelectedAccountNr) && _acccountIdByAccountNr.ContainsKey(SelectedAccountNr))
            {
                convertedSuccessfully = AccountAddressConversionManager.Convert(_acccountIdByAccountNr[SelectedAccountNr]);
            }

            // No match counts as failure, so text that is not a listed account number also sets
            // VetoClosing.
            VetoClosing = !convertedSuccessfully;
            return convertedSuccessfully;
        }

        private void CloseDialogAndSetResultToOk()
        {
            // The dialog closes with OK only after the selected account's address converted
            // successfully.
            if (ConvertAddressIfRequired())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Handles the DoubleClick event of the listViewDataSet control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            // Get account number
            SelectedText = GetSelectedAccountId();
            // Exact match on the selected row's number, so the double-clicked row itself is
            // chosen.
            SetResult(true);
            CloseDialogAndSetResultToOk();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the listViewDataSet control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void listViewDataSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewDataSet.SelectedItem != null)
            {
                // Flag to ignore the "ComboBoxSearch_TextChanged" trigger.
                IgnoreTextChanged = true;
                try
                {
                    // Get and set the account number and get the text.
                    comboBoxSearch.Text = GetSelectedAccountId();
                    SelectedText = comboBoxSearch.Text;
                }
                finally
                {
                    IgnoreTextChanged = false;
                }
            }
        }

        private void DlgSelectDebitAccount_Shown(object sender, EventArgs e)
        {
            comboBoxSearch.Focus();
        }

        private void buttonNewAccount_Click(object sender, EventArgs e)
        {
            // The list is rebuilt before matching so the new account and its map entry exist when
            // SetResult looks for the returned text.
            SelectedText = DlgZahlung.cbDebitAccounts1_EventNewAccount();
            UpdateDataListView();
            SetResult(true);
        }

        private void DlgSelectDebitAccount_Load(object sender, EventArgs e)
        {
            // Data is first loaded here, not in the constructor, so the columns set up there are
            // in place.
            UpdateDataListView();
        }

        #endregion

    }
}
