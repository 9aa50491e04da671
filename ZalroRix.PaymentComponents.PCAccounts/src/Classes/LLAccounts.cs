/*
 * Supplies report data for the account list: it orders the account view rows by currency,
 * reformats account number columns, and adds each row's status image, bank name and a running
 * total balance as report fields. DataItems builds the sorted list once and caches it, and
 * DefineFields reads its current row from that cached list at llRowIndex - 1, so the row index
 * must refer to the sorted order. The total grows with each row whose fields are defined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using EntitySpaces.Core;
using combit.Reporting;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    class LLAccounts : LLReportEngine
    {
        /// <summary>
        /// Running sum of the balances of the rows defined so far; a row without a balance adds
        /// nothing, and the current sum is added to every row as TotalBalance.
        /// </summary>
        double _totalBalance;
        private List<esEntity> _accounts;

        #region constructors

        /// <summary>
        /// Starts llRowIndex at 0, so no row can be read until the index has been raised to at
        /// least 1.
        /// </summary>
        public LLAccounts(DataListView listView, esEntity entity, ListLabel listLabel, ImageList images)
            : base(listView, entity, listLabel)
        {
            imageList = images;
            templateName = "Accounts.lst";
            templateTitle = Strings.IDS_STRING_1;
            llRowIndex = 0;
        }
        #endregion constructors

        #region overrides
        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            base.DefineFields(entity, ll1, e);
            ll1.Fields.Add("staticSubTotalAmount", TotalAmountAsTranslatedText);
            // In design mode, sample values are added without reading any row.
            if (e.IsDesignMode)
            {
                ll1.Fields.Add("StatusImage", Images.ok12);
                ll1.Fields.Add("BankName", "BankName");
            }
            else
            {
                // llRowIndex is one-based here: llRowIndex 1 reads the first sorted account. An
                // index outside the list returns early, so that row gets neither StatusImage,
                // BankName nor TotalBalance.
                int rowindex = llRowIndex - 1;
                if(rowindex < 0 || rowindex >= DataItems.Count)
                    return;
                VWAccount acc = DataItems[rowindex] as VWAccount;
                if(acc != null)
                {
                    if (Utilities.GetSafeBool(acc.Active))
                    {
                        ll1.Fields.Add("StatusImage", Images.ok12);
                    }
                    else
                    {
                        ll1.Fields.Add("StatusImage", Images.nok12);
                    }

                    string bankname = string.Empty;
                    // Accounts whose Type is 3 get an empty bank name; for all others the clearing
                    // number is resolved from Bc and the bank name is looked up from it.
                    if(Utilities.GetSafeInt(acc.Type) != 3)
                    {
                        string bankclearingnoBank = BankClearing.Instance.GetValnerelClearingNo(acc.Bc, false);
                        bankname = BankClearing.Instance.GetBankName(bankclearingnoBank, true);
                    }
                    ll1.Fields.Add("BankName", bankname);

                    if (acc.Balance.HasValue)
                    {
                        _totalBalance += acc.Balance.Value;
                    }
                }
            }
            ll1.Fields.Add("TotalBalance", _totalBalance);
        }

        /// <summary>
        /// Built on first access from the base items, each cast to VWAccount by the foreach (an
        /// item of another type throws), then ordered by Currency; later calls return the same
        /// cached list.
        /// </summary>
        protected override List<esEntity> DataItems
        {
            get
            {
                if (_accounts == null)
                {
                    _accounts = new List<esEntity>();
                    List<VWAccount> accountList = new List<VWAccount>();
                    foreach (VWAccount item in base.DataItems)
                    {
                        accountList.Add(item);
                    }
                    if (accountList.Any())
                    {
                        _accounts.AddRange(from a in accountList
                                           orderby a.Currency
                                           select a);
                    }
                }
                return _accounts;
            }
        }


        /// <summary>
        /// Only the BenAccount and Number columns are reformatted; every other column value is
        /// returned unchanged.
        /// </summary>
        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            if (colName == "BenAccount" || colName == "Number")
            {
                string accountNumber = data.ToString();
                // A nine-character number uses one of two ESR display formats chosen by its first
                // two characters: "01..." or "03..." goes to DisplayFormatTN, while e.g. "12..."
                // goes to DisplayFormatPK. Any other length goes through the IBAN formatter.
                if (accountNumber.Length == 9)
                {
                    if(accountNumber.Substring(0, 2) == "01" || accountNumber.Substring(0, 2) == "03")
                    {
                        accountNumber = ESRFunc.DisplayFormatTN(accountNumber);
                    }
                    else
                    {
                        accountNumber = ESRFunc.DisplayFormatPK(accountNumber);
                    }

                }
                else
                {
                    accountNumber = IBANFunc.DisplayFormat(accountNumber);
                }
                return accountNumber;
            }
            return data;
        }

        /// <summary>
        /// Adds the captions for the active and ESR columns on top of the base variables.
        /// </summary>
        protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            base.DefineVariables(llc, e);
            llc.Variables.Add("ColumnActiv", Strings.String141);
            llc.Variables.Add("ColumnESR", Strings.String142);
        }
        #endregion overrides
    }
}
