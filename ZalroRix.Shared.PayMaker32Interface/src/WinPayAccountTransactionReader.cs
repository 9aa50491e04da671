/*
 * Reads accounts and their transactions from per-user eBankingData.mdb files below dataRoot\User
 * and turns them into an account statement XML document. GetAccounts must be called first: it
 * scans each User* folder, collects AccountInfo objects and records in accountMap which database
 * files held each one. GetAccountTransactions then looks the account up in that map, opens every
 * recorded database and, for each one, appends an Account element with its transactions to a
 * single document. Dates use the point-separated short date pattern and amounts use the
 * decimal-point number format, both fetched in the constructor.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.OleDb;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.PayMaker32Interface
{
	public class WinPayAccountTransactionReader
	{
	    /// <summary>
	    /// Filled only by GetAccounts and read by GetAccountTransactions. AccountInfo defines no
	    /// equality of its own, so keys compare by reference and lookups need the same instances
	    /// that GetAccounts returned.
	    /// </summary>
	    private readonly Dictionary<AccountInfo, List<string>> accountMap = new Dictionary<AccountInfo, List<string>>();

	    private readonly string dataRoot;

	    private const string DBNAME = @"eBankingData.mdb";

        private readonly string shortDatePattern;

	    private readonly System.Globalization.NumberFormatInfo amountPattern;

        public WinPayAccountTransactionReader(string dataRoot)
        {
            this.dataRoot = dataRoot;
            // Both formats are fetched once, so every date and amount in the output uses the same
            // separators.
            shortDatePattern = Constants.GetDateTimeFormatWithPointSeparator().ShortDatePattern;
            amountPattern = Constants.GetNumberFormatDecimalPoint();
        }

        public XmlDocument GetAccountTransactions(AccountInfo account)
        {
           XmlDocument transDoc = null;
           // An account that GetAccounts never saw, or a reader on which GetAccounts was never
           // called, gives null rather than an empty document.
           if (accountMap.ContainsKey(account))
           {
               List<string> dbs = accountMap[account];
               if (dbs.Count > 0)
               {
                   transDoc = createEmptyTransDocument();
                   // Each database adds its own Account element, so an account found in two user
                   // databases appears twice in the document. An exception from Open goes to the
                   // caller.
                   foreach (string db in dbs)
                   {
                       using (OleDbConnection conn = GetConnection(db))
                       {
                           conn.Open();
                           readAccount(account, conn, transDoc);
                           conn.Close();
                       }
                   }
               }
           }
           return transDoc;
        }

        private void readAccount(AccountInfo account, OleDbConnection conn, XmlDocument doc)
        {
            XmlElement accountEl = createAccountInfo(doc, account);
            readTransactions(account, conn, doc, accountEl);
        }

        private XmlElement createAccountInfo(XmlDocument doc, AccountInfo account)
        {
            // The XPath must match the elements built in createEmptyTransDocument, otherwise
            // container is null.
            XmlElement container = (XmlElement) doc.SelectSingleNode("/Data/TransactionType");
            XmlElement accountEl = XmlFunctions.AddElement(ref doc, ref container, "Account");
            XmlElement info = XmlFunctions.AddElement(ref doc, ref accountEl, "AccountInfo");
            XmlFunctions.AddElement(ref doc, ref info, "ClientClearingNumber", account.ClearingNbr);
            XmlFunctions.AddElement(ref doc, ref info, "ClientAccountNumber", account.Number);
            // IBAN and bank details are not read from the database and are added with no value
            // passed; the account's BankName is not written either.
            XmlFunctions.AddElement(ref doc, ref info, "ClientAccountIBAN");
            XmlFunctions.AddElement(ref doc, ref info, "ClientAccountCurrency", account.Currency);
            XmlFunctions.AddElement(ref doc, ref info, "ClientAccountName", account.AccountName);
            XmlFunctions.AddElement(ref doc, ref info, "ClientAccountHolder", account.Owner);
            XmlFunctions.AddElement(ref doc, ref info, "ClientBankName");
            XmlFunctions.AddElement(ref doc, ref info, "ClientBankAddress");
            XmlFunctions.AddElement(ref doc, ref info, "ClientBankSwiftAddress");
            return accountEl;
        }

	    private XmlDocument createEmptyTransDocument()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement data = doc.CreateElement("Data");
            doc.AppendChild(data);
            XmlElement trans = doc.CreateElement("TransactionType");
            // Origin, Type and SchemaVersion are fixed values. The root holds a single
            // TransactionType element, and every Account is placed under it.
            XmlFunctions.AddAttribute(ref doc, ref trans, "Origin", "Melbetra");
            XmlFunctions.AddAttribute(ref doc, ref trans, "Type", "AccountStatements");
            XmlFunctions.AddAttribute(ref doc, ref trans, "SchemaVersion", "1.0");
            data.AppendChild(trans);
            return doc;
        }

        private void readTransactions(AccountInfo account, OleDbConnection conn, XmlDocument doc, XmlElement accountEl)
        {
            // Rows come in TransactionID order, which sets both StatementNumber and the order of
            // the per-date counters. OLE DB binds parameters by position, so the single
            // placeholder receives AccountID.
            OleDbCommand readTrans = new OleDbCommand("SELECT TrValutaDateTime,TrBookingDateTime,TrDescription,TrAmount,TrCurrency,TrActAmount,TrActBalancePerDay,TrCurrentBalance from AcTransaction where AcNumberID=@acNumberID order by TransactionID", conn);
            readTrans.Parameters.AddWithValue("@acNumberID", account.AccountID);
            // Both counters are local, so numbering restarts at 1 for each database file read.
            int entryNbr = 0;
            var bookingIdPerDate = new Dictionary<string, int>();
            using (OleDbDataReader reader = readTrans.ExecuteReader())
            {
                if (reader.HasRows)
                {
                    // Created only when rows exist, so an account with no rows in this database
                    // gets its AccountInfo but no Transactions or CountTransactions.
                    XmlElement trans = XmlFunctions.AddElement(ref doc, ref accountEl, "Transactions");

                    while (reader.Read())
                    {
                        var valuta = (DateTime?) null;
                        if (!reader.IsDBNull(0))
                        {
                            valuta = reader.GetDateTime(0);
                        }
                        var booking = (DateTime?)null;
                        if (!reader.IsDBNull(1))
                        {
                            booking = reader.GetDateTime(1);
                        }
                        else
                        {
                            // A missing booking date falls back to the valuta date; the check
                            // below does the reverse, so after it both dates are set.
                            booking = valuta;
                        }

                        if (valuta == null)
                        {
                            if (booking != null)
                            {
                                valuta = booking;
                            }
                            else
                            {
                                // A row with neither date is logged and skipped without using up a
                                // StatementNumber.
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Standard, Strings.TransactionIgnored);
                                continue;
                            }
                        }

                        // The formatted booking date is the dictionary key; it cannot be null here
                        // because both dates were filled above.
                        var bookingIdxStr = ToXmlDate(booking);
                        entryNbr++;
                        int transIdBankBookingDate;
                        // Counts rows per booking date. Three rows booked on the same day get 1, 2
                        // and 3, and a row on a new day starts again at 1; a day that comes back
                        // after another day continues from its last value. Remove followed by Add
                        // just replaces the stored count.
                        if (bookingIdPerDate.ContainsKey(bookingIdxStr))
                        {
                            transIdBankBookingDate = bookingIdPerDate[bookingIdxStr];
                            transIdBankBookingDate++;
                            bookingIdPerDate.Remove(bookingIdxStr);
                        }
                        else
                        {
                            transIdBankBookingDate = 1;
                        }
                        
                        bookingIdPerDate.Add(bookingIdxStr, transIdBankBookingDate);

                        XmlElement tran = XmlFunctions.AddElement(ref doc, ref trans, "Transaction");
                        XmlFunctions.AddElement(ref doc, ref tran, "ValutaDate", ToXmlDate(valuta));
                        XmlElement date = XmlFunctions.AddElement(ref doc, ref tran, "BookingDate");
                        XmlFunctions.AddElement(ref doc, ref date, "Date", bookingIdxStr);
                        XmlFunctions.AddElement(ref doc, ref date, "DataSource", "FromBank");
                        // each description line forms its own element
                        XmlElement descriptions = XmlFunctions.AddElement(ref doc, ref tran, "StatementDescriptions");
                        if (!reader.IsDBNull(2))
                        {
                            // Each line of a multi-line description becomes its own Description
                            // element; a null description leaves StatementDescriptions empty.
                            foreach (var description in SplitDescriptions(reader.GetString(2)))
                            {
                                XmlFunctions.AddElement(ref doc, ref descriptions, "Description", description);    
                            }
                        }
                        // The stored double is converted to decimal, and a null amount is written
                        // as 0.
                        decimal amount = !reader.IsDBNull(3) ? (decimal) reader.GetDouble(3) : decimal.Zero;
                        XmlFunctions.AddElement(ref doc, ref tran, "Amount", Convert.ToString(amount, amountPattern));

                        string valuta2 = (!reader.IsDBNull(4)) ? reader.GetString(4) : null;
                        // An empty currency takes the account's currency; a different currency is
                        // logged as a warning but still written as read.
                        if (String.IsNullOrEmpty(valuta2))
                        {
                            valuta2 = account.Currency;
                        }
                        else if (!valuta2.Equals(account.Currency))
                        {
                            // We do not support transactions with valuta different to account valuta
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Standard, String.Format(Strings.CurrencyMismatch, amount, valuta2, account.Number));
                        }
                        XmlFunctions.AddElement(ref doc, ref tran, "Currency", valuta2);

                        // Balance precedence is TrActAmount, then TrActBalancePerDay, both marked
                        // FromBank, then TrCurrentBalance marked Calculated. If all three are
                        // null, no ClosingBalance is written.
                        var balance = (double?)null;
                        var source = "FromBank";
                        // actual balance, if available
                        if (!reader.IsDBNull(5))
                        {
                            balance = reader.GetDouble(5);
                        } // next balance, if available, use this one
                        else if (!reader.IsDBNull(6))
                        {
                            balance = reader.GetDouble(6);
                        } // finally use current balance
                        else if (!reader.IsDBNull(7))
                        {
                            balance = reader.GetDouble(7);
                            source = "Calculated";
                        }
                        // if found add them
                        if (balance.HasValue)
                        {
                            XmlElement balanceEl = XmlFunctions.AddElement(ref doc, ref tran, "ClosingBalance");
                            XmlFunctions.AddElement(ref doc, ref balanceEl, "Balance", Convert.ToString(balance, amountPattern));
                            XmlFunctions.AddElement(ref doc, ref balanceEl, "BalanceType", "FinalBalance");
                            XmlFunctions.AddElement(ref doc, ref balanceEl, "BalanceSource", source);
                        }
                        
                        XmlFunctions.AddElement(ref doc, ref tran, "StatementDate");
                        // StatementNumber is the running count of rows written from this database;
                        // TransactionIdBank and StatementDate are added with no value passed.
                        XmlFunctions.AddElement(ref doc, ref tran, "StatementNumber", entryNbr);
                        XmlFunctions.AddElement(ref doc, ref tran, "TransactionIdBank");
                        XmlFunctions.AddElement(ref doc, ref tran, "TransactionIdPerBookingDate", transIdBankBookingDate);
                    }
                    XmlElement transCount = doc.CreateElement("CountTransactions");
                    transCount.InnerText = entryNbr.ToString();
                    // Added after the loop because the count is only known then, and inserted as
                    // the first child so it comes before the Transaction elements; skipped rows
                    // are not counted.
                    trans.InsertBefore(transCount, trans.FirstChild);
                }
            }
        }

	    private IEnumerable<string> SplitDescriptions(string fullDescription)
	    {
	        if (String.IsNullOrEmpty(fullDescription))
	        {
	            return new string[] {};
	        }
	        // The capturing group makes Split keep the separators as items, which the loop then
	        // drops. For a\r\nb the split gives a, \r, empty, \n, b, so the result is a, empty, b:
	        // a CRLF line break leaves an empty entry.
	        Regex regex = new Regex("([\r\n])");
            string[] descriptions = regex.Split(fullDescription);
	        // Text on a single line has no separators and comes back unchanged as a one-item
	        // array.
	        if (descriptions.Length > 1)
	        {
	            List<string> list = new List<string>();
	            foreach (string d in descriptions)
	            {
	                if (d != "\r" && d != "\n")
	                {
	                    list.Add(d);
	                }
	            }
	            descriptions = list.ToArray();
	        }
	        return descriptions;
	    }

	    private string ToXmlDate(DateTime? dateTime)
	    {
	        // Null stays null; any other date is formatted with the pattern set in the
	        // constructor.
	        return dateTime?.ToString(shortDatePattern);
	    }

	    public AccountList GetAccounts()
        {
            IEnumerable<DirectoryInfo> userDirs = GetUserDirs();
            Dictionary<string, Exception> userErrors = new Dictionary<string, Exception>();
            List<AccountInfo> accounts = new List<AccountInfo>();
            // Each user folder is handled on its own. Any failure opening or querying its database
            // is stored in userErrors under the folder path and the scan moves on; accounts read
            // from that database before the failure stay in the result.
            foreach (var userDir in userDirs)
            {
                string dbPath = Path.Combine(userDir.FullName, DBNAME);
                // Folders without a database are skipped without an error entry.
                if (File.Exists(dbPath))
                {
                    using (OleDbConnection conn = GetConnection(dbPath))
                    {
                        OleDbCommand readUserAccounts = new OleDbCommand("SELECT f.AcFoAccountNbr, f.AcFoTechBankName, a.AcDesc_Bank, a.AcDesc_CC, a.AcCurrency, f.AcFoClearingNbr, a.AcOwner, a.AcNumberID from Account a, AcFormat f where f.AcNumberID=a.AcNumberID", conn);
                        try
                        {
                            conn.Open();
                            using (OleDbDataReader reader = readUserAccounts.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    var number = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    var bankName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    var accountNameBank = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    var accountNameCc = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    // The AcDesc_CC description is used unless it is null or
                                    // empty, in which case AcDesc_Bank is used.
                                    var accountName = String.IsNullOrEmpty(accountNameCc) ? accountNameBank : accountNameCc;
                                    var currency = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    var clearingNr = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    var owner = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    // A new AccountInfo is built for each row. AcNumberID is
                                    // widened to long and later selects the account's
                                    // transactions.
                                    var account = new AccountInfo(reader.GetInt32(7), number, bankName, accountName, currency, clearingNr, owner);
                                    if (!accounts.Contains(account))
                                    {
                                        accounts.Add(account);
                                    }
                                    // Records this database path for the account so
                                    // GetAccountTransactions knows where to read it.
                                    if (accountMap.ContainsKey(account))
                                    {
                                        accountMap[account].Add(dbPath);
                                    }
                                    else
                                    {
                                        List<string> dbs = new List<string>();
                                        dbs.Add(dbPath);
                                        accountMap.Add(account, dbs);
                                    }
                                }
                            }
                            conn.Close();
                        }
                        catch (Exception ex)
                        {
                            userErrors.Add(userDir.FullName, ex);
                        }
                    }
                }
            }
            return new AccountList(accounts.ToArray(), userErrors);
        }

        private IEnumerable<DirectoryInfo> GetUserDirs()
        {
            DirectoryInfo userDataDir = new DirectoryInfo(Path.Combine(dataRoot, "User"));
            // Only subfolders whose names start with User count; a missing User folder gives an
            // empty list instead of an exception.
            return userDataDir.Exists ? userDataDir.GetDirectories("User*") : new DirectoryInfo[] {};
        }

        private OleDbConnection GetConnection(string dbPath)
        {
            // Uses the Jet 4.0 OLE DB provider for .mdb files. The connection is returned
            // unopened, and the caller opens and disposes it.
            var connectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}; Jet OLEDB:Database Password=<database-password>", dbPath);
            return new OleDbConnection
            {
                ConnectionString = connectionString
            };
        }
    }

    /// <summary>
    /// Result of GetAccounts: the accounts found, plus one exception for each user folder whose
    /// database could not be read, keyed by the folder's full path.
    /// </summary>
    public class AccountList
    {
        private AccountInfo[] accounts;

        private Dictionary<string, Exception> userErrors;

        public AccountList(AccountInfo[] accounts, Dictionary<string, Exception> userErrors)
        {
            this.accounts = accounts;
            this.userErrors = userErrors;
        }

        public AccountInfo[] Accounts => accounts;

        public Dictionary<string, Exception> UserErrors => userErrors;
    }

    /// <summary>
    /// Immutable account data read by GetAccounts; AccountID holds the AcNumberID used to query the
    /// account's transactions.
    /// </summary>
    public class AccountInfo
    {
        private readonly string number;

        private readonly string bankName;

        private readonly string accountName;

        private readonly string currency;

        private readonly string clearingNbr;

        private readonly string owner;

        private readonly long accountID;

        public AccountInfo(long accountID, string number, string bankName, string accountName, string currency, string clearingNr, string owner)
        {
            this.accountID = accountID;
            this.number = number;
            this.bankName = bankName;
            this.accountName = accountName;
            this.currency = currency;
            this.clearingNbr = clearingNr;
            this.owner = owner;
        }

        public string Number => number;

        public string BankName => bankName;

        public string AccountName => accountName;

        public string Currency => currency;

        public string Owner => owner;

        public string ClearingNbr => clearingNbr;

        public long AccountID => accountID;
    }
}
