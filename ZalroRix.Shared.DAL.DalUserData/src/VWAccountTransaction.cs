/*
 * Loads account transaction rows from the data database and prepares them for display and
 * counting. A row can be loaded by its id, or as a collection filtered by date range and statement
 * filter. For the filtered load, SetFilter adds columns, joins and conditions to the query, and
 * also builds a matching in-memory LINQ filter over the collection. After the query is loaded, a
 * single-account request can have future planned and payment rows appended as virtual transactions
 * with a running balance. The sorted LINQ filter is then assigned to the collection. Other members
 * count split transactions in a period, join booking texts into one string, build
 * semicolon-separated text from a DataTable, and wrap Save in a one-level retry guard.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DotNetExtensions;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Entity for VWAccountTransaction rows, built on the esVWAccountTransaction base and marked
	/// for binary, DataContract and XML serialization; constructors choose the connection through
	/// DalDBManager.
	/// </summary>
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[DataContract]
    [XmlType("VWAccountTransaction")]
    public class VWAccountTransaction : esVWAccountTransaction
	{
        /// <summary>
        /// Returns the loaded entity, or null when no row has the id; any exception is logged and
        /// also yields null, so callers cannot tell a failure from a missing row.
        /// </summary>
        public static VWAccountTransaction GetTransactionFromId(Guid accountTransactionId)
        {
            try
            {
                // The KindOfDB-only constructor opens the connection in read-only mode.
                VWAccountTransaction vwat = new VWAccountTransaction(KindOfDB.Data);
                vwat.Query.Where(vwat.Query.AccountTransactionId.Equal(accountTransactionId));
                if (vwat.Query.Load())
                {
                    return vwat;
                }
                return null;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// The single-account overload returns null when nothing is found; RemoveDuplication
        /// hands null back as it is.
        /// </summary>
        public static VWAccountTransactionCollection LoadAllWithFilter(StatementFilter filter, Guid accountId, DateTime dateFrom, DateTime dateTo, bool removeDuplication = false)
        {
            // Wrapping the id in a one-element array makes the array overload take its
            // single-account path, which skips the account join and may append planned
            // transactions.
            var retturnValue = VWAccountTransaction.LoadAllWithFilter(filter, new Guid[] { accountId }, dateFrom, dateTo);

            if (removeDuplication)
            {
                return retturnValue.RemoveDuplication(false);
            }
            else
            {
                return retturnValue;
            }
        }

        /// <summary>
        /// This function does the loading for all VWAccountTransactions for a specific filter
        /// A collection is returned
        /// </summary>
        /// <param name="filter">A predefined StatementFilter</param>
        /// <param name="accountIds">Guids of the accounts</param>
        /// <param name="dateFrom">Valuta date (from)</param>
        /// <param name="dateTo">Valuta date  (to)</param>
        /// <returns>The AccountTransaction-Collection</returns>
        public static VWAccountTransactionCollection LoadAllWithFilter(StatementFilter filter, Guid[] accountIds, DateTime dateFrom, DateTime dateTo)
        {
            // The collection and query are separate objects: SetFilter shapes the query, and the
            // collection is loaded from it afterwards.
            VWAccountTransactionCollection acts = new VWAccountTransactionCollection(KindOfDB.Data);
            VWAccountTransactionQuery actq = new VWAccountTransactionQuery(KindOfDB.Data);
            // The alias "at" keeps this query's columns distinct from the AccountQuery joined as
            // "ac" when several accounts are requested.
            actq.es.JoinAlias = "at";
            // SetFilter must run before Load, because it adds the Select, join and Where clauses
            // that Load sends; the returned LINQ filter is only applied to the collection at the
            // end.
            IQueryable<VWAccountTransaction> fq = SetFilter(acts, actq, filter, accountIds, dateFrom, dateTo);
            acts.Load(actq);

            //Virtuelle Transaktionen ergänzen bei Anzeige eines Kontos
            if (UserContext.Instance.AccountsShowPlannedTransactions > 0 && accountIds.Length == 1)
            {
                var accId = accountIds[0];

                // Rows from the payment table are merged into the planning table, so both kinds
                // pass through the same Select and loop.
                DataTable dtPlannedTransactions = PlannedTransaction.GetPlanningDataTable(accId);
                var payments = Payment.GetPaymentDataTable(accId, true);
                dtPlannedTransactions.Merge(payments);

                dtPlannedTransactions.DefaultView.Sort = "BookingDate";

                // The filter keeps only rows for this account whose BookingDate is after today, so
                // bookings planned for today or earlier are skipped. The date literal is written
                // in the invariant culture, and the rows are returned sorted by BookingDate.
                DataRow[] rows = dtPlannedTransactions.Select(string.Format("{2} = '{0}' AND {3} > #{1}#", accId.ToString(), DateTime.Today.ToString(CultureInfo.InvariantCulture), "AccountId", "BookingDate"), "BookingDate");

                // The running balance starts from the account's last stored balance. Example:
                // balance 100 and rows -30 and +50 on day A, then -20 on day B, give closing
                // balances 70, 120, 100 and intra-day counters 1, 2, 1.
                var currentBalance = AccountTransaction.GetLastBalance(KindOfDB.Data, accId);
                VWAccountTransactionCollection vtacol = new VWAccountTransactionCollection(KindOfDB.Data);
                int intraDayCounter = 1;
                // DateTime.MinValue never equals a real booking date, so the first row always
                // resets the counter to 1.
                DateTime bookingDate = DateTime.MinValue;
                // Select is given the BookingDate sort, so the running balance and intra-day
                // counter follow the booking date order.
                foreach (DataRow row in rows)
                {
                    VWAccountTransaction vta = vtacol.AddNew();
                    vta.BookingDate = (DateTime)row["BookingDate"];
                    if (bookingDate != vta.BookingDate)
                    {
                        bookingDate = vta.BookingDate.Value;
                        intraDayCounter = 1;
                    }
                    else
                    {
                        intraDayCounter++;
                    }

                    // Planned rows have no separate valuta date, so the booking date fills both.
                    vta.ValutaDate = (DateTime)row["BookingDate"];
                    // Marks the row as planned; the final sort is by BookingFlag first, so planned
                    // rows are grouped apart from booked ones.
                    vta.BookingFlag = (int)AccountTransaction.TransactionType.Planned;
                    // A DBNull amount would make this decimal cast throw.
                    vta.Amount = (decimal)row["Amount"];
                    currentBalance += (decimal)row["Amount"];
                    vta.ClosingBalance = currentBalance;
                    // ToString turns a DBNull text into an empty string, which the next check
                    // replaces with the default text Strings.String37.
                    vta.BookingText1 = row["BookingText1"].ToString();

                    // A non-empty text is cut to two lines only when "\r\n" is found after the
                    // first character; a text that begins with a line break is left as it is.
                    if (string.IsNullOrEmpty(vta.BookingText1))
                    {
                        vta.BookingText1 = Strings.String37;
                    }
                    else
                    {
                        //Textumbruch beschränken
                        if (vta.BookingText1.IndexOf("\r\n") > 0)
                            vta.BookingText1 = Utilities.LimitLines(vta.BookingText1, 2);
                    }

                    vta.ClosingBalanceSource = 0;
                    // Gives each planned row its position within its booking date, which the final
                    // sort uses as its last key.
                    vta.TxIdIntraDay = intraDayCounter;
                }

                // The virtual rows are appended to the rows loaded from the database, so they take
                // part in the sorting below.
                acts.Combine(vtacol);
            }

            // Sorts descending by flag, booking date, the padded TxIdBank and StatementNumber
            // strings selected in SetFilter, and finally the intra-day counter. GetColumn reads
            // those strings because they are extra aliased columns and not entity properties.
            var sortedFilter = fq.OrderByDescending(act1 => act1.BookingFlag)
                   .ThenByDescending(act1 => act1.BookingDate)
                   .ThenByDescending(act1 => act1.GetColumn("TxIdBankString"))
                   .ThenByDescending(act1 => act1.GetColumn("StatementNumberString"))
                   .ThenByDescending(act1 => act1.TxIdIntraDay);
            acts.Filter = sortedFilter;

            // An empty result is returned as null instead of an empty collection, so callers must
            // check for null.
            if (acts.Count <= 0)
            {
                return null;
            }
            else
            {
                return acts;
            }
        }


        /// <summary>
        /// Adds the select list, optional account join and SQL conditions to act, and returns a
        /// LINQ filter over coll. Only the date range, booking text and amount conditions appear in
        /// both; the category, cost center, comment and fibu conditions exist only in SQL.
        /// </summary>
        private static IQueryable<VWAccountTransaction> SetFilter(VWAccountTransactionCollection coll, VWAccountTransactionQuery act, StatementFilter filter, Guid[] accountId, DateTime dateFrom, DateTime dateTo)
        {
            IQueryable<VWAccountTransaction> fq = coll.AsQueryable<VWAccountTransaction>();
            AccountQuery ac = null;

            // Builds a select expression over StatementNumber with '0' and 20, aliased
            // StatementNumberString; TxIdBank is treated the same way on the next line.
            // LoadAllWithFilter sorts on both aliases.
            string statementNumberString = DalDBManager.GetRightFunctionString(KindOfDB.Data, "StatementNumber", "StatementNumberString", '0', 20);
            string txIdBankString = DalDBManager.GetRightFunctionString(KindOfDB.Data, "TxIdBank", "TxIdBankString", '0', 20);
            // One account needs no account columns; several accounts left-join the account table
            // so each row carries its account number, description and type.
            if (accountId.Length == 1)
            {
                act.Select(act.AccountTransactionId.As("AccountTransactionId")
                    , act.AccountId.As("AccountId")
                    , act.BookingDate.As("BookingDate")
                    , act.ValutaDate.As("ValutaDate")
                    , act.BookingText1.As("BookingText1")
                    , act.BookingText2.As("BookingText2")
                    , act.BookingText3.As("BookingText3")
                    , act.BookingText4.As("BookingText4")
                    , act.BookingText5.As("BookingText5")
                    , act.BookingText6.As("BookingText6")
                    , act.BookingText7.As("BookingText7")
                    , act.BookingText8.As("BookingText8")
                    , act.Amount.As("Amount")
                    , act.OpeningBalance.As("OpeningBalance")
                    , act.OpeningBalanceType.As("OpeningBalanceType")
                    , act.OpeningBalanceSource.As("OpeningBalanceSource")
                    , act.ClosingBalance.As("ClosingBalance")
                    , act.ClosingBalanceType.As("ClosingBalanceType")
                    , act.ClosingBalanceSource.As("ClosingBalanceSource")
                    , act.TxIdBank.As("TxIdBank")
                    , act.TxIdIntraDay.As("TxIdIntraDay")
                    , act.BookingFlag.As("BookingFlag")
                    , act.LastTxPerDay.As("LastTxPerDay")
                    , act.AccountTransactionImageId.As("AccountTransactionImageId")
                    , act.SplitCount.As("SplitCount")
                    , act.Category.As("Category")
                    , act.CostCenter.As("CostCenter")
                    , act.Details.As("Details")
                    , act.Comment.As("Comment")
                    , act.StatementNumber.As("StatementNumber")
                    , statementNumberString
                    , txIdBankString
                    , act.CMFibuName.As("CMFibuName")
                    , act.CMBookingId.As("CMBookingId")
                    , act.CMPeriodeId.As("CMPeriodeId")
                    ).Where(act.BookingDate.GreaterThanOrEqual(dateFrom) &
                            act.BookingDate.LessThanOrEqual(dateTo));

                // Die Abfrage auf AccountID wird separat formuliert ansonsten funktioniert der Import nicht richtig !!!
                act.Where(act.AccountId.Equal(accountId[0]));

                // The in-memory date range matches the SQL one, and both bounds are inclusive.
                fq = fq.Where(act1 => act1.BookingDate >= dateFrom && act1.BookingDate <= dateTo);
            }
            else
            {
                // The left join keeps a transaction even if its account row is missing; its
                // account columns are then empty.
                ac = new AccountQuery(KindOfDB.Data);
                ac.es.JoinAlias = "ac";
                act.Select(ac.Number.As("Number")
                    , ac.Description.As("Description")
                    , ac.PropNumber.As("PropNumber")
                    , ac.Bc.As("BC")
                    , ac.Type.As("Type")
                    , act.AccountTransactionId.As("AccountTransactionId")
                    , act.AccountId.As("AccountId")
                    , act.BookingDate.As("BookingDate")
                    , act.ValutaDate.As("ValutaDate")
                    , act.BookingText1.As("BookingText1")
                    , act.BookingText2.As("BookingText2")
                    , act.BookingText3.As("BookingText3")
                    , act.BookingText4.As("BookingText4")
                    , act.BookingText5.As("BookingText5")
                    , act.BookingText6.As("BookingText6")
                    , act.BookingText7.As("BookingText7")
                    , act.BookingText8.As("BookingText8")
                    , act.Amount.As("Amount")
                    , act.OpeningBalance.As("OpeningBalance")
                    , act.OpeningBalanceType.As("OpeningBalanceType")
                    , act.OpeningBalanceSource.As("OpeningBalanceSource")
                    , act.ClosingBalance.As("ClosingBalance")
                    , act.ClosingBalanceType.As("ClosingBalanceType")
                    , act.ClosingBalanceSource.As("ClosingBalanceSource")
                    , act.TxIdBank.As("TxIdBank")
                    , act.TxIdIntraDay.As("TxIdIntraDay")
                    , act.BookingFlag.As("BookingFlag")
                    , act.LastTxPerDay.As("LastTxPerDay")
                    , act.AccountTransactionImageId.As("AccountTransactionImageId")
                    , act.SplitCount.As("SplitCount")
                    , act.Category.As("Category")
                    , act.CostCenter.As("CostCenter")
                    , act.Details.As("Details")
                    , act.Comment.As("Comment")
                    , act.StatementNumber.As("StatementNumber")
                    , statementNumberString
                    , txIdBankString
                    , act.CMFibuName.As("CMFibuName")
                    , act.CMBookingId.As("CMBookingId")
                    , act.CMPeriodeId.As("CMPeriodeId")
                    )
                    .LeftJoin(ac)
                    .On(act.AccountId.Equal(ac.AccountId))
                    .Where(act.BookingDate.GreaterThanOrEqual(dateFrom) &
                            act.BookingDate.LessThanOrEqual(dateTo));

                // The ids are converted to strings for the In condition. An empty array also takes
                // this branch, with an empty In list.
                string[] accountIdString = new string[accountId.GetLength(0)];
                for (int i = 0; i < accountId.GetLength(0); i++)
                {
                    accountIdString[i] = accountId[i].ToString();
                }

                act.Where(act.AccountId.In(accountIdString));
            }

            // FilterSet gates every optional condition; when it is false, only the account and
            // date conditions apply.
            if (filter.FilterSet)
            {
                if (filter.BookingTextFilterSet)
                {
                    // The text is wrapped in % so LIKE matches it anywhere in any of the eight
                    // booking text columns.
                    string fi = string.Format("%{0}%", filter.BookingText);

                    //Filter auf alle Text Felder
                    act.Where(act.Or(act.BookingText1.Like(fi), act.BookingText2.Like(fi), act.BookingText3.Like(fi), act.BookingText4.Like(fi), act.BookingText5.Like(fi), act.BookingText6.Like(fi), act.BookingText7.Like(fi), act.BookingText8.Like(fi)));
                    // Upper-casing both sides makes the in-memory match ignore case. Only
                    // BookingText2 to BookingText8 are checked for null first.
                    fq = fq.Where(act1 => act1.BookingText1.ToUpper().Contains(filter.BookingText.ToUpper()) ||
                                        (act1.BookingText2 != null && act1.BookingText2.ToUpper().Contains(filter.BookingText.ToUpper())) ||
                                        (act1.BookingText3 != null && act1.BookingText3.ToUpper().Contains(filter.BookingText.ToUpper())) ||
                                        (act1.BookingText4 != null && act1.BookingText4.ToUpper().Contains(filter.BookingText.ToUpper())) ||
                                        (act1.BookingText5 != null && act1.BookingText5.ToUpper().Contains(filter.BookingText.ToUpper())) ||
                                        (act1.BookingText6 != null && act1.BookingText6.ToUpper().Contains(filter.BookingText.ToUpper())) ||
                                        (act1.BookingText7 != null && act1.BookingText7.ToUpper().Contains(filter.BookingText.ToUpper())) ||
                                        (act1.BookingText8 != null && act1.BookingText8.ToUpper().Contains(filter.BookingText.ToUpper())));
                }

                if (filter.AmountFilterSet)
                {
                    // Debit bounds are entered as positive numbers and negated. Example:
                    // AmountFrom 10 and AmountTo 50 keep amounts from -50 to -10 inclusive.
                    if (filter.AmountType == StatementFilter.AmountFilterType.Debit)
                    {
                        act.Where(act.Amount.LessThanOrEqual(filter.AmountFrom * -1));
                        act.Where(act.Amount.GreaterThanOrEqual(filter.AmountTo * -1));
                        fq = fq.Where(act1 => act1.Amount <= (filter.AmountFrom * -1) && act1.Amount >= (filter.AmountTo * -1));
                    }
                    else
                    {
                        // For any other type, amounts from AmountFrom to AmountTo inclusive are
                        // kept, as they are entered.
                        act.Where(act.Amount.LessThanOrEqual(filter.AmountTo));
                        act.Where(act.Amount.GreaterThanOrEqual(filter.AmountFrom));
                        fq = fq.Where(act1 => act1.Amount <= (filter.AmountTo) && act1.Amount >= (filter.AmountFrom));
                    }
                }

                if (filter.CategoryFilterSet)
                {
                    // "No category" keeps only transactions that have no description rows at all,
                    // whatever those rows contain.
                    if (filter.CategoryId == null || filter.CategoryId == Guid.Empty)
                    {
                        AccountTransactionDescriptionQuery atdq = new AccountTransactionDescriptionQuery(KindOfDB.Data);
                        atdq.Select(atdq.AccountTransactionId.Distinct());
                        atdq.Load();
                        act.Where(act.AccountTransactionId.NotIn(atdq));
                    }
                    else
                    {
                        // A set category keeps transactions that have at least one description row
                        // with that category.
                        AccountTransactionDescriptionQuery atdq = new AccountTransactionDescriptionQuery(KindOfDB.Data);
                        atdq.Select(atdq.AccountTransactionId).Where(atdq.CategoryId.Equal(filter.CategoryId));
                        atdq.Load();
                        act.Where(act.AccountTransactionId.In(atdq));
                    }
                }

                if (filter.CostCenterFilterSet)
                {
                    // "No cost center" uses the same test as "no category", so a transaction with
                    // any description row is dropped, even if that row has no cost center.
                    if (filter.CostCenterId == null || filter.CostCenterId == Guid.Empty)
                    {
                        AccountTransactionDescriptionQuery atdq = new AccountTransactionDescriptionQuery(KindOfDB.Data);
                        atdq.Select(atdq.AccountTransactionId.Distinct());
                        atdq.Load();
                        act.Where(act.AccountTransactionId.NotIn(atdq));
                    }
                    else
                    {
                        AccountTransactionDescriptionQuery atdq = new AccountTransactionDescriptionQuery(KindOfDB.Data);
                        atdq.Select(atdq.AccountTransactionId).Where(atdq.CostCenterId.Equal(filter.CostCenterId));
                        atdq.Load();
                        act.Where(act.AccountTransactionId.In(atdq));
                    }
                }

                if (filter.CommentFilterSet)
                {
                    // An empty comment filter keeps rows whose comment is empty or NULL; otherwise
                    // the comment must contain the text.
                    if (string.IsNullOrEmpty(filter.Comment))
                    {
                        act.Where(act.Comment.Equal(string.Empty) || act.Comment.IsNull());
                    }
                    else
                    {
                        string fi = string.Format("%{0}%", filter.Comment);
                        act.Where(act.Comment.Like(fi));
                    }
                }

                //FibuSearch: Suche in der für die Fibu benötigten Id
                if (filter.FibuSearchTextSet)
                {
                    // Substring match on CMBookingId.
                    string fi = string.Format("%{0}%", filter.FibuSearchText);
                    act.Where(act.CMBookingId.Like(fi));
                }
            }

            // The query object has been changed in place; only the LINQ filter is returned.
            return fq;
        }

        /// <summary>
        /// Get the assigned transactions of an account during a given period
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// <param name="dateFrom">Start of period. Included in period</param>
        /// <param name="dateTo">End of period. Included in period</param>
        /// <returns>Number of entries found</returns>
        public static int GetAssignedTransactions(KindOfDB kindOfDB, Guid accountId, DateTime dateFrom, DateTime dateTo)
        {
            // Counts rows of the account in the inclusive date range whose SplitCount is above
            // zero. The aggregate returns one row, which is read through the alias "Count".
            VWAccountTransactionCollection acts = new VWAccountTransactionCollection(kindOfDB);
            acts.Query.Select(acts.Query.AccountId.Count().As("Count"));
            acts.Query.Where(acts.Query.AccountId.Equal(accountId));
            acts.Query.Where(acts.Query.BookingDate.GreaterThanOrEqual(dateFrom));
            acts.Query.Where(acts.Query.BookingDate.LessThanOrEqual(dateTo));
            acts.Query.Where(acts.Query.SplitCount.GreaterThan(0));

            // If Load finds no row, the result is 0.
            if (acts.Query.Load())
            {
                return Convert.ToInt32(acts[0].GetColumn("Count"));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Joins the non-empty booking texts in order, each trimmed at the end and followed by
        /// "\n", then adds the detail text when Details has a value, and finally strips trailing
        /// newlines. Example: "A  ", null, "B" gives "A\nB".
        /// </summary>
        public string GetBookingtextAsString()
        {
            string retval = string.Empty;
            retval += GetBookingText(this.BookingText1);
            retval += GetBookingText(this.BookingText2);
            retval += GetBookingText(this.BookingText3);
            retval += GetBookingText(this.BookingText4);
            retval += GetBookingText(this.BookingText5);
            retval += GetBookingText(this.BookingText6);
            retval += GetBookingText(this.BookingText7);
            retval += GetBookingText(this.BookingText8);

            if (this.Details.HasValue == true)
            {
                // Details is only checked for a value; the detail text is then looked up by this
                // row's transaction id.
                retval += AccountTransactionDetail.GetDetailTextAsString(this.AccountTransactionId.Value);
            }

            // remove last newline
            retval = retval.TrimEnd('\n');

            return retval;
        }

        /// <summary>
        /// Null and empty texts add nothing, so they leave no blank lines in the joined result.
        /// </summary>
        private string GetBookingText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                return text.TrimEnd() + "\n";
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a header line of column names, each followed by ';', and then one line per row.
        /// Semicolons are removed from the values so they cannot split a field.
        /// </summary>
        public static void ExportToSpreadsheet(DataTable table, string name)
        {
            string str = string.Empty;
            foreach (DataColumn column in table.Columns)
            {
                str = str + column.ColumnName + ";";
            }
            str += Environment.NewLine;
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    str = str + row[i].ToString().Replace(";", string.Empty) + ";";
                }
                str += Environment.NewLine;
            }
        }

        /// <summary>
        /// True by default; Save clears it while the retry helper runs and restores it afterwards.
        /// </summary>
        public bool RetryOperations = true;

        public VWAccountTransaction()
        {
        }

        /// <summary>
        /// Entities made this way use a read-only connection; use the two-argument constructor for
        /// other modes.
        /// </summary>
        public VWAccountTransaction(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransaction(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }


        public virtual void AddNew()
        {

        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// The parameterless constructor used here sets no connection string.
        /// </summary>
        public override EntitySpaces.Core.esEntity CreateInstance()
        {
            return new VWAccountTransaction();
        }

        /// <summary>
        /// While the retry helper runs, the flag is false, so any Save call that reaches this
        /// entity in the meantime goes straight to base.Save instead of starting another retry. The
        /// finally block restores the flag even if saving throws.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Allows an entity to be passed wherever a VWAccountTransactionProxyStub is expected, by
        /// wrapping it in a new stub.
        /// </summary>
        public static implicit operator VWAccountTransactionProxyStub(VWAccountTransaction entity)
        {
            return new VWAccountTransactionProxyStub(entity);
        }

	}
}
