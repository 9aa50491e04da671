/*
 * Persists and queries bank and cash accounts through EntitySpaces. Static helpers find accounts
 * by number, IBAN, QR-IBAN or ESR info, build lists and data tables for display, and insert,
 * update or delete rows with normalised numbers, clearing numbers and currencies. Where results
 * are limited to a mandator, this comes from an inner join or subquery on AccountPerMandator,
 * usually keyed on UserContext.Instance.CurrentMandatorId. Methods that write open the entity with
 * DbOpenMode.ReadWrite. Many helpers report failure through UserContext.Instance.LastErrorMessage
 * plus an empty Guid, false or null instead of throwing. Instance members add lazily loaded child
 * collections and prefetch joins keyed on AccountId.
 */
using System;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using System.Linq;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Entity for one row of the account table. Column properties such as Number, PropNumber, Bc,
    /// Type, ESRInfo and Currency come from esAccount, and the class implements
    /// IAccountHolderAddress for the holder address columns. Save refuses to write while
    /// HolderAddressType is Invalid.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Data = {Debug}")]
    [System.Runtime.Serialization.DataContract]
    [XmlType("Account")]
    public class Account : esAccount, IAccountHolderAddress
    {
        /// <summary>
        /// Backing fields for the child collections below. Each stays null until its property
        /// getter first runs, and goes back to null when the property is assigned null.
        /// </summary>
        private AccountPerMandatorCollection _AccountPerMandatorCollectionByAccountId;
        private AccountTransactionCollection _AccountTransactionCollectionByAccountId;
        private CategoryRouleCollection _CategoryRouleCollectionByAccountId;
        private EsrStatementCollection _EsrStatementCollectionByAccountId;
        private PaymentCollection _PaymentCollectionByAccountId;
        private PaymentListItemCollection _PaymentListItemCollectionByAccountId;
        private PlannedTransactionCollection _PlannedTransactionCollectionByAccountId;

        /// <summary>
        /// Guards Save against re-entry. While a save goes through DalDBManager.SaveEntityWithRetry
        /// the flag is false, so a nested Save call on this entity goes straight to base.Save.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Compared against the Active column of AccountPerMandator bindings. Queries in this class
        /// test that column variously with this enum, the integer 1 or the boolean true.
        /// </summary>
        public enum AccountStatus : int
        {
            Inactive = 0,
            Active = 1,
        }

        /// <summary>
        /// Leaves the connection at the EntitySpaces default. CreateInstance and DeleteOptimistic
        /// use this constructor.
        /// </summary>
        public Account()
        {
        }

        /// <summary>
        /// Opens the chosen database read-only. Every method here that saves builds its entity with
        /// the two-argument constructor and DbOpenMode.ReadWrite instead.
        /// </summary>
        public Account(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public Account(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            // Must run before any load or save, because the connection string it sets decides
            // which database the entity talks to.
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <param name="includeIgnored">wenn true, werden auch die Konten mit der Clearingnummer 99999 inkludiert</param>
        public static Guid? GetIDFromAccount(KindOfDB kindOfDB, string strKonto, bool includeIgnored = true, bool includActiveAccountsOnly = false)
        {
            // The lookup itself always runs against KindOfDB.Local inside GetAccountsByNr. It
            // matches Number or PropNumber in both normalised forms.
            AccountCollection accounts = GetAccountsByNr(strKonto, includeIgnored, includActiveAccountsOnly);

            if (accounts != null && accounts.Count > 0)
            {
                // With includActiveAccountsOnly set, the query has already restricted results to
                // actively bound accounts, so the first row is returned as is.
                if (!includActiveAccountsOnly)
                {
                    // A single match needs no tie-break, which saves loading the active bindings.
                    if (accounts.Count == 1)
                        return accounts[0].AccountId;

                    // Loads every active AccountPerMandator row for any mandator, not only the
                    // current one. The check below therefore prefers an account that is active
                    // somewhere.
                    var activeAccounts = ActiveAccounts;
                    if (activeAccounts != null && activeAccounts.Count > 0)
                    {
                        // Example: accounts A and B share a number, and only B has an active
                        // binding. A is skipped and B's id is returned. If neither is active,
                        // control falls through to accounts[0].
                        var activeAccount = accounts.FirstOrDefault(a => activeAccounts.FirstOrDefault(m =>
                                                                    m.AccountId == a.AccountId) != null);
                        if (activeAccount != null)
                            return activeAccount.AccountId;
                    }
                }
                return accounts[0].AccountId;
            }

            // The return type is nullable, but a miss yields Guid.Empty and never null. Callers
            // compare against Guid.Empty after GetSafeGuid.
            return Guid.Empty;
        }

        /// <summary>
        /// Findet anhand der Kontonummer die dazupassende Konto ID in der App Datenbank.
        /// </summary>
        public static AccountCollection GetAccountsByNr(string strKonto, bool includeIgnored = true, bool includeActiveAccountsOnly = false)
        {
            // Brings the input into the stored transfer format first, so the exact-match
            // comparisons below see the same shape as saved numbers.
            strKonto = IBANFunc.TransferFormat(strKonto);

            var zeroStrippedAccount = strKonto;
            // Derives a second candidate by passing the number through ESRFunc.TransferFormatPK
            // and then TransferFormatTN. A row matches if Number or PropNumber equals either the
            // plain or this derived form.
            zeroStrippedAccount = ESRFunc.TransferFormatPK(zeroStrippedAccount);
            zeroStrippedAccount = ESRFunc.TransferFormatTN(zeroStrippedAccount);

            var result = new AccountCollection(KindOfDB.Local);
            result.Query.Where(result.Query.Or(result.Query.Number.Equal(strKonto), result.Query.PropNumber.Equal(strKonto),
                                                result.Query.Number.Equal(zeroStrippedAccount), result.Query.PropNumber.Equal(zeroStrippedAccount)));

            // ActiveAccountIds is a subquery, so this filter runs inside the same SQL statement.
            // It keeps accounts with an active binding to any mandator.
            if (includeActiveAccountsOnly)
                result.Query.Where(result.Query.And(result.Query.AccountId.In(ActiveAccountIds)));

            // Clearing number 99999 marks accounts that callers want to skip unless includeIgnored
            // is true.
            if (!includeIgnored)
                result.Query.Where(result.Query.Bc != "99999");

            // The return value of Load is ignored. When nothing matches, an empty collection is
            // returned, never null.
            result.Query.Load();

            return result;

        }

        /// <summary>
        /// Findet anhand der Mandantenid alle gebundenen Konten.
        /// </summary>
        public static AccountCollection GetAccountsByMandatorId(Int32 mandatorId)
        {
            // Selects accounts whose id appears in the AccountPerMandator rows of the given
            // mandator. This covers bindings whether active or not.
            AccountCollection result = new AccountCollection(KindOfDB.Local);
            AccountPerMandatorQuery query = new AccountPerMandatorQuery(KindOfDB.Local);
            query.es.JoinAlias = "acp";
            query.Where(query.MandatorId.Equal(mandatorId));
            query.Select(query.AccountId);
            result.Query.Where(result.Query.AccountId.In(query));
            // Load reports whether any row came back. A mandator with no bound accounts therefore
            // yields null and not an empty collection.
            if(result.Query.Load())
                return result;
            
            return null;
        }

        public static DebitAccountType GetTypeFromAccount(KindOfDB kindOfDB, string strKonto)
        {
            // Resolves the number to an id first. GetSafeGuid turns a null result into Guid.Empty,
            // which takes the fallback path.
            Guid id = Utilities.GetSafeGuid(Account.GetIDFromAccount(kindOfDB, strKonto));
            if (id != Guid.Empty)
            {
                Account account = new Account(kindOfDB);
                if (account.LoadByPrimaryKey(id))
                {
                    // The stored int is turned into text and parsed back into the enum. A null
                    // Type becomes 0 through GetSafeInt first.
                    return (DebitAccountType)Enum.Parse(typeof(DebitAccountType), Utilities.GetSafeInt(account.Type).ToString());
                }
            }

            // Returns 0 both for an unknown number and for a key that no longer loads. Callers
            // cannot tell these cases apart from an account whose Type is 0.
            return 0;
        }

        public static string GetCurrencyFromAccount(KindOfDB kindOfDB, string strKonto)
        {
            Guid id = Utilities.GetSafeGuid(Account.GetIDFromAccount(kindOfDB, strKonto));
   
            // Delegates to the id overload, which treats Guid.Empty as "not found" and returns an
            // empty string.
            return GetCurrencyFromAccount(kindOfDB, id);
        }

        public static string GetCurrencyFromAccount(KindOfDB kindOfDB, Guid accountId)
        {
            if (accountId != Guid.Empty)
            {
                Account account = new Account(kindOfDB);
                if (account.LoadByPrimaryKey(accountId))
                {
                    return account.Currency;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the stored clearing number, or an empty string when the id is empty or no row
        /// exists.
        /// </summary>
        public static string GetBcFromAccount(KindOfDB kindOfDB, Guid accountId)
        {
            if (accountId != Guid.Empty)
            {
                Account account = new Account(kindOfDB);
                if (account.LoadByPrimaryKey(accountId))
                {
                    return account.Bc;
                }
            }

            return string.Empty;
        }

        public static int GetCountAccountsWithSameBc(KindOfDB kindOfDB, Guid accountId)
        {
            // The count includes the account itself, so an account with a unique clearing number
            // yields 1.
            int count = 0;
            string bc = GetBcFromAccount(kindOfDB, accountId);
            // GetCollectionByBc returns null when nothing matches. The null check keeps the count
            // at 0 in that case.
            AccountCollection accountCollection = GetCollectionByBc(kindOfDB, bc);
            if (accountCollection != null)
            {
                count = accountCollection.Count;
            }
            return count;
        }

        public static string GetAccountFromID(Guid nID, bool displayFormat)
        {
            // Shortcut to the local database.
            return GetAccountFromID(KindOfDB.Local, nID, displayFormat);
        }

        public static string GetAccountFromID(KindOfDB kindOfDB, Guid nID, bool displayFormat)
        {
            if (nID == Guid.Empty)
                return string.Empty;
            Account account = new Account(kindOfDB);
            if (account.LoadByPrimaryKey(nID))
            {
                // Returns the raw stored number unless the caller asks for display formatting.
                string strKonto = account.Number;

                if (displayFormat)
                {
                    // GetNumberAsDisplayText is an instance helper defined elsewhere for this
                    // entity. The static DisplayFormat and ToString in this class format the
                    // number with IBANFunc and ESRFunc.
                    strKonto = account.GetNumberAsDisplayText();
                }

                return strKonto;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same conversion as GetTypeFromAccount, but by id and always against the local database.
        /// Guid.Empty or a missing row gives 0.
        /// </summary>
        public static DebitAccountType GetTypeFromID(Guid accountId)
        {
            if (accountId == Guid.Empty)
                return 0;
            Account account = new Account(KindOfDB.Local);
            if (account.LoadByPrimaryKey(accountId))
            {
                return (DebitAccountType)Enum.Parse(typeof(DebitAccountType), Utilities.GetSafeInt(account.Type).ToString());
            }

            return 0;
        }

        public static string GetEsrInfoFromID(KindOfDB kindOfDB, Guid accountId, out DebitAccountType accountType)
        {
            // The out value is -1 cast to the enum whenever no account is loaded. This lets
            // callers tell "not found" apart from any real type.
            accountType = (DebitAccountType)(-1);
            if (accountId == Guid.Empty)
                return string.Empty;
            Account account = new Account(kindOfDB);
            if (account.LoadByPrimaryKey(accountId))
            {
                // Parses Type.ToString() directly, without the GetSafeInt step used by the other
                // type lookups.
                accountType = (DebitAccountType)Enum.Parse(typeof(DebitAccountType), account.Type.ToString());

                return account.ESRInfo;
            }

            return string.Empty;
        }

        public static AccountCollection GetCashCollection()
        {
            // Lists cash-type accounts bound to the current mandator through an inner join on
            // AccountPerMandator. An empty collection means this mandator has no cash account yet.
            AccountCollection accounts = new AccountCollection(KindOfDB.Local);

            AccountQuery query = new AccountQuery(KindOfDB.Local);
            query.Where(query.Type.Equal((int)DebitAccountType.Cash));
            query.es.JoinAlias = "ac";
            AccountPerMandatorQuery queryAccMan = new AccountPerMandatorQuery(KindOfDB.Local);
            queryAccMan.es.JoinAlias = "acp";
            query.InnerJoin(queryAccMan).On(query.AccountId.Equal(queryAccMan.AccountId));
            query.Where(queryAccMan.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            accounts.Load(query);          

            return accounts;
        }

        public static Guid AddDefaultCashAccount()
        {
            // Idempotent per mandator. An existing cash account is reused, so repeated calls never
            // create a second one.
            AccountCollection accounts = GetCashCollection();
            //wird für den aktuellen Mandant bereits verwendet ?
            if (accounts.Count > 0)
                return accounts[0].AccountId.Value;

            // An empty structured address is passed because InsertAccount only writes holder
            // address data for a non-null address.
            var address = new StructuredAddress();

            //Barkonto für den aktuellen Mandant anlegen
            Guid accountId = Account.InsertAccount(KindOfDB.Local, Strings.String29, DebitAccountType.Cash, //Typ = Barkonto
                                 string.Empty, string.Empty, Strings.String30, address, "CHF", string.Empty);
            // InsertAccount returns Guid.Empty on failure. In that case no binding is created and
            // the empty id reaches the caller.
            if (accountId != Guid.Empty)
            {
                // Binds the new account to the current mandator. Without this binding the account
                // would be missing from every mandator-filtered query in this class.
                AccountPerMandator.BindAccountPerMandator(accountId, UserContext.Instance.CurrentMandatorId, true);
            }

            return accountId;
        }

        /// <param name="bForceNameUpdate">erzwinge Update des Namens</param>
        public static Guid UpdateAccount(KindOfDB kindOfDB, Guid accountId, string strKonto, DebitAccountType debitType, string strPropKonto,
            string strBC, string strName, AddressBase holderAddress, string strCurrency, string esrInfo, bool bForceNameUpdate)
        {
            strKonto = strKonto.TrimEnd();
            strPropKonto = strPropKonto.TrimEnd();
            strBC = strBC.TrimEnd();
            strName = strName.TrimEnd();
            strCurrency = strCurrency.TrimEnd();

            // Opened read-write because the row is saved at the end. When accountId is empty, the
            // code first searches by exact Number. A hit updates that existing row, so duplicates
            // by number are avoided. A miss delegates to InsertAccount with the trimmed values.
            Account account = new Account(kindOfDB, DbOpenMode.ReadWrite);

            //neues Konto einfügen
            if (accountId == Guid.Empty)
            {
                //ist das Konto belegt dann update
                account.Query.Where(account.Query.Number.Equal(strKonto));
                if (!account.Query.Load())
                {
                    return InsertAccount(kindOfDB, strKonto, debitType, strPropKonto, strBC, strName, holderAddress, strCurrency, esrInfo);
                }
            }
            else
            {
                // A non-empty id that no longer exists yields Guid.Empty and nothing is written.
                if (!account.LoadByPrimaryKey(accountId))
                {
                    return Guid.Empty;
                }
            }


            // Number, PropNumber, Bc, Type and Currency are always overwritten with the trimmed
            // input, even when it is empty.
            account.Number = strKonto;
            account.PropNumber = strPropKonto;
            account.Bc = strBC;
            account.Type = (int)debitType;
            // The description keeps a user-edited value unless the caller forces the update or no
            // description exists yet.
            if (bForceNameUpdate || string.IsNullOrEmpty(account.Description))
            {
                account.Description = strName;
            }

            // A null address leaves the stored holder address untouched.
            if (holderAddress != null)
            {
                account.SetHolderAddress(holderAddress);
            }

            account.Currency = strCurrency;
            // esrInfo has three cases: null leaves the stored value, an empty string clears the
            // column to null, and any other text replaces it.
            if (esrInfo != null)
            {
                if (esrInfo.Length == 0)
                {
                    account.ESRInfo = null;
                }
                else
                {
                    account.ESRInfo = esrInfo;
                }
            }

            account.Save();

            // After Save the key is set, both for a loaded row and for one found by number.
            return account.AccountId.Value;
        }
        
        /// <summary>
        /// Aktualisiert das übergebene Konto und den letzten Saldo
        /// </summary>
        public static decimal UpdateAccountBalance(KindOfDB kindOfDB, Guid accountId)
        {
            // Reads the newest balance recorded in the account's transactions. GetSafeDecimal
            // turns a missing value into 0, so an account without transactions is stored with
            // balance 0.
            decimal balance = Utilities.GetSafeDecimal(AccountTransaction.GetLastBalance(kindOfDB, accountId));
            // Stamps the balance with the current local time, not with the date of the transaction
            // it came from.
            DateTime dtBookingDate = DateTime.Now;

            Account.UpdateAccountBalance(kindOfDB, accountId, balance, dtBookingDate);

            return balance;
        }

        /// <summary>
        /// Aktualisiert das übergebene Konto und den letzten Saldo
        /// </summary>
        public static Guid UpdateAccountBalance(KindOfDB kindOfDB, Guid accountId, decimal balance, DateTime dtBalance)
        {
            Account account = new Account(kindOfDB, DbOpenMode.ReadWrite);

            if (!account.LoadByPrimaryKey(accountId))
            {
                return Guid.Empty;
            }

            // The column is a double, so the decimal balance is converted on write.
            account.Balance = (double)balance;
            account.LastUpdate = dtBalance;
            account.Save();

            return account.AccountId.Value;
        }

        public static Guid UpdateAccount(KindOfDB kindOfDB, Guid accountId, string strIban, string strNummer, string strName, string strCurrency)
        {
            string esrInfo;
            // Discards the ESR info that the full overload reports.
            return Account.UpdateAccount(kindOfDB, accountId, strIban, strNummer, strName, strCurrency, out esrInfo);
        }

        public static Guid UpdateAccount(KindOfDB kindOfDB, Guid accountId, string strIban, string strNummer, string strName, string strCurrency, out string esrInfo)
        {
            // Set before the load so the out parameter is defined even when the account is
            // missing. After a successful load it holds the stored ESRInfo, read before any
            // change.
            esrInfo = string.Empty;

            strName = strName.TrimEnd();
            strCurrency = strCurrency.TrimEnd();

            Account account = new Account(kindOfDB, DbOpenMode.ReadWrite);
            if (!account.LoadByPrimaryKey(accountId))
            {
                return Guid.Empty;
            }
            esrInfo = account.ESRInfo;
            // WIR branch: a plain number given in strNummer becomes the Number when it differs
            // from the stored one and is not itself a Swiss IBAN. The IBAN is used only to fill an
            // empty Number.
            if (IBANFunc.IsSwissWirIBAN(strIban))
            {
                //im Bereich 09-19 ist die 2te Stelle das Prüfzeichen, also weitere Behandlung bei Kontonummern
                if (!string.IsNullOrEmpty(strNummer))
                {
                    if (!IBANFunc.IsSwissIBAN(strNummer))
                    {
                        if (string.IsNullOrEmpty(account.Number) ||
                            account.Number != strNummer)
                        {
                            account.Number = strNummer;
                        }
                    }
                }
                // Keeps Number from ever staying empty when a WIR IBAN is supplied.
                if (string.IsNullOrEmpty(account.Number))
                {
                    account.Number = strIban;
                }
            }
            else
            {
                // Before a QR-IBAN replaces a non-QR number, the old number is kept in an empty
                // PropNumber, so the row stays findable by it. Example: Number holds a non-QR
                // value, PropNumber is empty and strIban is a QR-IBAN. PropNumber receives the old
                // value, then Number becomes the QR-IBAN.
                if (IBANFunc.IsIBAN(strIban) == IBANType.QR &&
                    IBANFunc.IsIBAN(account.Number) != IBANType.QR &&
                    string.IsNullOrEmpty(account.PropNumber))
                {
                    account.PropNumber = account.Number;
                }
                //Wir müssen beide Konten speichern. (Esr und IBAN)
                if (!string.IsNullOrEmpty(strIban))
                {
                    account.Number = strIban;
                }
                // A number without an IBAN only replaces Number when Number is not already a
                // QR-IBAN. A stored QR-IBAN is never overwritten by a plain number.
                if (!string.IsNullOrEmpty(strNummer) && string.IsNullOrEmpty(strIban) &&
                    IBANFunc.IsIBAN(account.Number) != IBANType.QR)
                {
                    account.Number = strNummer;
                }
                // When both values are given, Number holds the IBAN and PropNumber the other
                // number, so GetAccountsByNr finds the row by either.
                if (!string.IsNullOrEmpty(strNummer) && !string.IsNullOrEmpty(strIban))
                {
                    account.PropNumber = strNummer;
                }
            }
            // Unlike the other UpdateAccount overload, a description is only filled in when none
            // exists. An empty currency argument keeps the stored one.
            if (!string.IsNullOrEmpty(strName) && string.IsNullOrEmpty(account.Description))
            {
                account.Description = strName;
            }
            if (!string.IsNullOrEmpty(strCurrency))
            {
                account.Currency = strCurrency;
            }

            account.Save();

            return account.AccountId.Value;
        }

        public static Guid UpdateAccount(KindOfDB kindOfDB,Guid accountId, string fibuAccount)
        {
            // Only the bookkeeping account number changes; the rest of the row is left as loaded.
            fibuAccount = fibuAccount.TrimEnd();

            Account account = new Account(kindOfDB, DbOpenMode.ReadWrite);
            if (!account.LoadByPrimaryKey(accountId))
            {
                return Guid.Empty;
            }
            account.FibuAccountNo = fibuAccount;
            account.Save();

            return account.AccountId.Value;
        }

        public static Guid InsertAccount(KindOfDB kindOfDB, string strKonto, DebitAccountType debitType, string strPropKonto,
            string strBC, string strName, AddressBase holderAddress, string strCurrency, string esrInfo)
        {
            // Cleared first so that a message left from an earlier failure is not read as this
            // call's error.
            UserContext.Instance.LastErrorMessage = "";
            try
            {
                Account account = new Account(kindOfDB, DbOpenMode.ReadWrite);
                // Runs the AddNew defined below, which assigns a fresh AccountId and marks the
                // holder address as structured before any field is set.
                account.AddNew();

                // An empty primary number falls back to strPropKonto, and PropNumber then stays
                // unset. Otherwise PropNumber is only written when given.
                if (string.IsNullOrEmpty(strKonto))
                {
                    account.Number = strPropKonto;
                }
                else
                {
                    account.Number = strKonto;
                    if (!string.IsNullOrEmpty(strPropKonto))
                    {
                        account.PropNumber = strPropKonto;
                    }
                }

                // Normalises the clearing number. Leading zeros are removed and the result is cut
                // to five characters. Examples: "00762" gives "762", "12345678" gives "12345", and
                // "001" gives "1", which the next rule turns into "9000".
                strBC = strBC.TrimStart('0');
                if (strBC.Length > 5)
                {
                    strBC = strBC.Left(5);
                }

                //wegen BR-vorgabe für Konto 01-29-29
                if (strBC == "1")
                {
                    // Any input that reduces to "1" is stored as "9000", for example "0001".
                    strBC = "9000";
                }

                account.Bc = strBC;
                account.Type = (int)debitType;
                account.Description = strName;

                if (holderAddress != null)
                {

                    account.SetHolderAddress(holderAddress);
                }

                account.Currency = strCurrency;
                // "WIR" is stored as "CHW". Any other currency text, including an empty one, is
                // kept as given.
                if (account.Currency == "WIR")
                {
                    account.Currency = "CHW";
                }
                // A new account has no balance timestamp. UpdateAccountBalance sets it later.
                account.LastUpdate = null;
                //die eingegebene ESR-Info wird auch benötigt, wenn kein ESR-Konto vorliegt
                //wenn dies der Fall ist ist aber der Account-Type Bank
                if (string.IsNullOrEmpty(esrInfo))
                {
                    account.ESRInfo = null;
                }
                else
                {
                    account.ESRInfo = esrInfo;
                }
                // Save runs the retry logic and throws on an Invalid address type. The catch below
                // turns any such failure into Guid.Empty plus a logged message.
                account.Save();

                return account.AccountId.Value;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Löscht das Konto, welches alle Mandanten! gelöscht hatten
        /// </summary>
        public static bool DeleteSoft(Guid accountId)
        {
            // Removes only the current mandator's binding. Other mandators keep theirs, and the
            // account row survives as long as any binding is left.
            AccountPerMandator.UnbindAccount(accountId, UserContext.Instance.CurrentMandatorId);
            // Reloads the bindings after the unbind, so the count shows whether any other mandator
            // still uses the account.
            AccountPerMandatorCollection accPerManCollection = AccountPerMandator.GetCollection(accountId, DbOpenMode.ReadWrite);
            if (accPerManCollection.Count == 0)
            {
                // wenn das Konto von keinem Mandanten verwendet wird, dann DELETE das Konto aus der Applikation
                try
                {
                    // The transaction scope wraps the standing-order cleanup and the account
                    // delete in DeleteUnreferenced. A failure before Complete rolls both back.
                    using (esTransactionScope scope = new esTransactionScope())
                    {
                        Account.DeleteUnreferenced(accountId);
                        scope.Complete();
                    }
                }
                catch (ObjectsNotDeletableException)
                {
                    //...dann ist das Konto gegen Verlorengang geschützt!
                }
                return true;
            }
            // false means other mandators still hold bindings, so only the current mandator's
            // binding was removed.
            return false;                
        }

        /// <summary>
        /// Löscht das übergebene Konto, sofern es keine weiteren referenzierenden
        /// Objekte (PaymentList-Item oder Payment) in der App gibt.
        /// </summary>
        public static bool DeleteUnreferenced(Guid accountId)
        {
            try
            {
                // Load sets LastErrorMessage and returns null on failure, so a missing or
                // unreadable account returns false here without throwing.
                Account account = Load(accountId, DbOpenMode.ReadWrite);
                if (account != null)
                {
                    StandingOrderCollection standingOrders = new StandingOrderCollection(KindOfDB.Local);
                    // Standing orders that use the account are removed first, and the count is
                    // logged, so they cannot block the account delete.
                    int soDeleted = standingOrders.DeleteOrdersWithAccount(accountId);
                    if (soDeleted > 0)
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Db, "StandingOrders Deleted:", soDeleted.ToString());

                    account.MarkAsDeleted();
                    account.Save();
                    return true;
                }
                return false;
            }
            catch (System.Data.SqlClient.SqlException sqlException)// dann ist der Datensatz gegen Löschung geschützt.
            {
                // SQL Server error 547 is a constraint conflict. Here it becomes
                // ObjectsNotDeletableException, which DeleteSoft catches. Any other SQL error is
                // logged and rethrown unchanged.
                if (sqlException.Number == 547)
                {
                    throw new ObjectsNotDeletableException("Account " + accountId.ToSymbolString(), sqlException);
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Db, sqlException);
                    throw;
                }
            }
            catch (System.Data.SQLite.SQLiteException sqLiteException)// dann ist der Datensatz gegen Löschung geschützt.
            {
                // SQLite counterpart of the constraint check above, keyed on the Constraint result
                // code instead of an error number.
                if (sqLiteException.ResultCode == System.Data.SQLite.SQLiteErrorCode.Constraint)
                {
                    throw new ObjectsNotDeletableException("Account " + accountId.ToSymbolString(), sqLiteException);
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Db, sqLiteException);
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Attaches the account id to the exception data before logging and rethrowing, so
                // the log shows which account failed.
                Exceptions.AddData(ex, "AccountId", accountId);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Db, ex);
                throw;
            }
        }


        /// <summary>
        /// Löscht das übergebene Konto sowie alle abhängigen Zahlungen
        /// </summary>
        public static bool DeleteIncludingReferrers(Guid accountId)
        {
            // Reading the two collection properties loads the payment list items and payments of
            // this account. Their getters register them through SetPostSave, and that is how the
            // single Save below reaches them.
            Account account = Load(accountId, DbOpenMode.ReadWrite);
            if (account != null)
            {
                account.PaymentListItemCollectionByAccountId.MarkAllAsDeleted();
                account.PaymentCollectionByAccountId.MarkAllAsDeleted();
                account.MarkAsDeleted();
                account.Save();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills a table of the current mandator's accounts with a positive balance, excluding
        /// clearing number 99999, highest balance first. Returns true only when at least one row
        /// was found.
        /// </summary>
        public static bool GetPositiveAccounts(out DataTable dataTable)
        {
            dataTable = null;
            var result = false;

            UserContext.Instance.LastErrorMessage = "";
            try
            {
                AccountQuery queryAccount = new AccountQuery(KindOfDB.Local);
                queryAccount.es.JoinAlias = "ac";
                AccountPerMandatorQuery queryAccMan = new AccountPerMandatorQuery(KindOfDB.Local);
                queryAccMan.es.JoinAlias = "acp";
                queryAccount.Select(
                     queryAccount.Number,
                     queryAccount.PropNumber,
                     queryAccount.Bc,
                     queryAccount.Description,
                     queryAccount.HolderAddr1,
                     queryAccount.Currency,
                     queryAccount.Balance);
                queryAccount.InnerJoin(queryAccMan).On(queryAccount.AccountId.Equal(queryAccMan.AccountId));
                queryAccount.Where(queryAccMan.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                queryAccount.Where(queryAccount.Balance > 0);
                queryAccount.Where(queryAccount.Bc.NotEqual("99999"));
                // The ShowInactive profile setting defaults to true. Inactive bindings are
                // filtered out only when it has been set to false.
                if (!Settings.GetProfileBool("CCAccounts", "ShowInactive", true))
                    queryAccount.Where(queryAccMan.Active.Equal(AccountStatus.Active));
                queryAccount.OrderBy(queryAccount.Balance.Descending);
                dataTable = queryAccount.LoadDataTable();
                result = dataTable.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                // Any failure leaves dataTable null, returns false, and puts a prefixed message
                // into LastErrorMessage.
                UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, ex.Message);
                Utilities.LogException(ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns null when the key is not found. Unlike Load, it takes a database kind and does
        /// not touch LastErrorMessage.
        /// </summary>
        public static Account GetAccount(KindOfDB kindOfDB, Guid accountId)
        {
            Account account = new Account(kindOfDB);
            if (account.LoadByPrimaryKey(accountId))
            {
                return account;
            }

            return null;
        }

        /// <summary>
        /// A null id and an unknown id both give an empty string.
        /// </summary>
        public static string GetAccountNumberFromId(Guid? accountId)
        {
            if (!accountId.HasValue)
            {
                return string.Empty;
            }

            Account account = new Account(KindOfDB.Local);
            if (account.LoadByPrimaryKey(accountId.Value))
            {
                return account.Number;
            }

            return string.Empty;
        }

        /// <summary>
        /// These return the column names that GetAccountsSortedForDropdown selects into its data
        /// table, so callers can address those columns by name.
        /// </summary>
        public static string AccountNumberFieldName()
        {
            return "Number";
        }

        public static string AccountIdFieldName()
        {
            return "AccountId";
        }

        public static string AccountTypeFieldName()
        {
            return "Type";
        }

        public static string AccountDescriptionFieldName()
        {
            return "Description";
        }

        public static bool GetAccountsSortedForDropdown(out DataTable dataTable, string account, string bankClearingNo, DebitAccountType type, bool showAccountsWithEsrInfo)
        {
            // A null id makes the number filter the only record selector, or neither when account
            // is empty.
            return Account.GetAccountsSortedForDropdown(out dataTable, null, account, bankClearingNo, type, showAccountsWithEsrInfo);
        }

        public static bool GetAccountsSortedForDropdown(out DataTable dataTable, Guid accountId, string bankClearingNo, DebitAccountType type, bool showAccountsWithEsrInfo)
        {
            // Passes an empty number so the id filter in the main overload applies.
            return Account.GetAccountsSortedForDropdown(out dataTable, accountId, string.Empty, bankClearingNo, type, showAccountsWithEsrInfo);
        }

        /// <summary>
        /// Fills a table of the current mandator's accounts ordered by number. Clearing number
        /// 99999 is always excluded. Optional filters cover the number, id, clearing number, type
        /// and ESR info.
        /// </summary>
        public static bool GetAccountsSortedForDropdown(out DataTable dataTable, Guid? accountId, string account, string bankClearingNo, DebitAccountType type, bool showAccountsWithEsrInfo)
        {
            dataTable = null;
            bool bRet = false;

            UserContext.Instance.LastErrorMessage = "";
            try
            {
                AccountQuery queryAccount = new AccountQuery(KindOfDB.Local);
                queryAccount.es.JoinAlias = "ac";
                queryAccount.Select(
                     queryAccount.Number,
                     queryAccount.Description,
                     queryAccount.HolderAddr1,
                     queryAccount.Type,
                     queryAccount.AccountId
                     );
                AccountPerMandatorQuery queryAccMan = new AccountPerMandatorQuery(KindOfDB.Local);
                queryAccMan.es.JoinAlias = "acp";
                queryAccount.InnerJoin(queryAccMan).On(queryAccount.AccountId.Equal(queryAccMan.AccountId));
                queryAccount.Where(queryAccMan.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                // A given account number takes precedence over accountId. The inactive filter
                // applies only when neither selector is given, so an explicitly requested account
                // is shown even if its binding is inactive.
                if (!string.IsNullOrEmpty(account))
                {
                    queryAccount.Where(queryAccount.Number.Equal(account));
                }
                else if (accountId.HasValue)
                {
                    queryAccount.Where(queryAccount.AccountId.Equal(accountId));
                }
                else
                {
                    if (!Settings.GetProfileBool("CCAccounts", "ShowInactive", true))
                        queryAccount.Where(queryAccMan.Active.Equal(AccountStatus.Active));
                }
                if (!string.IsNullOrEmpty(bankClearingNo))
                {
                    queryAccount.Where(queryAccount.Bc.Equal(bankClearingNo));
                }
                // All excludes cash accounts, Save excludes cash and ESR, and None excludes cash
                // and plain accounts. Account, Card and ESR select exactly that type. Any other
                // type adds no type condition.
                switch (type)
                {
                    case DebitAccountType.All:
                        queryAccount.Where(queryAccount.Type.NotEqual(DebitAccountType.Cash));
                        break;
                    case DebitAccountType.Account:
                        queryAccount.Where(queryAccount.Type.Equal(DebitAccountType.Account));
                        break;
                    case DebitAccountType.Card:
                        queryAccount.Where(queryAccount.Type.Equal(DebitAccountType.Card));
                        break;
                    case DebitAccountType.ESR:
                        queryAccount.Where(queryAccount.Type.Equal(DebitAccountType.ESR));
                        break;
                    case DebitAccountType.Save:
                        queryAccount.Where(queryAccount.Type.NotEqual(DebitAccountType.Cash));
                        queryAccount.Where(queryAccount.Type.NotEqual(DebitAccountType.ESR));
                        break;
                    case DebitAccountType.None:
                        queryAccount.Where(queryAccount.Type.NotEqual(DebitAccountType.Cash));
                        queryAccount.Where(queryAccount.Type.NotEqual(DebitAccountType.Account));
                        break;
                }
                // When accounts carrying ESR info should be hidden, adds a condition on ESRInfo
                // being null or empty.
                if (!showAccountsWithEsrInfo)
                {
                    queryAccount.Where(queryAccount.ESRInfo.IsNull()).
                        Or(queryAccount.ESRInfo.Equal(string.Empty));
                }
                queryAccount.Where(queryAccount.Bc.NotEqual("99999"));

                queryAccount.OrderBy(queryAccount.Number.Ascending);
                dataTable = queryAccount.LoadDataTable();
                bRet = (dataTable.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                // On failure dataTable stays null and the method returns false. The message begins
                // with the String2 resource text followed by the exception message.
                UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, ex.Message);
                Utilities.LogException(ex);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Finds an account by ESR info and type, optionally limited to one mandator and to a
        /// clearing number. mandatorId below 0 skips the mandator join. counter limits how often a
        /// load that finds no row is retried.
        /// </summary>
        public static Guid GetAccountIdByEsrInfo(KindOfDB kindOfDB, string bankClearingNo, string esrInfo, DebitAccountType accountType, int mandatorId = -1, int counter = 10)
        {
            AccountCollection accColl = new AccountCollection(kindOfDB);
            accColl.Query.es.JoinAlias = "ac";
            if (mandatorId >= 0)
            {
                AccountPerMandatorQuery queryAccMand = new AccountPerMandatorQuery(KindOfDB.Local);
                queryAccMand.es.JoinAlias = "acp";
                accColl.Query.InnerJoin(queryAccMand).On(accColl.Query.AccountId.Equal(queryAccMand.AccountId));
                // With a mandator given, only accounts with an active binding to that mandator can
                // match.
                accColl.Query.Where(queryAccMand.MandatorId.Equal(mandatorId)
                                        & queryAccMand.Active.Equal(AccountStatus.Active));
            }

            try
            {
                // An empty ESR info never matches and returns Guid.Empty before any query runs.
                if (string.IsNullOrEmpty(esrInfo))
                {
                    return Guid.Empty;
                }


                accColl.Query.Where(accColl.Query.Type.Equal(accountType));
                if (accountType == DebitAccountType.ESR)
                {
                    // ESR values are left-padded with zeros to nine characters and then passed
                    // through ESRFunc.TransferFormatTN, the same function UpdateAccountEsrInfo
                    // applies when storing ESR info on ESR accounts. Example: "12345" becomes
                    // "000012345" before formatting.
                    string newEsrInfo = ESRFunc.TransferFormatTN(esrInfo.PadLeft(9, '0'));
                    accColl.Query.Where(accColl.Query.ESRInfo.Equal(newEsrInfo));
                }
                else
                {
                    accColl.Query.Where(accColl.Query.ESRInfo.Equal(esrInfo));
                }

                // Load returns false when no row matches. That case goes to the retry branch
                // below.
                bool success = accColl.Query.Load();

                if (success)
                {
                    if (!string.IsNullOrEmpty(bankClearingNo))
                    {
                        Guid accountId = Guid.Empty;

                        // Candidates are compared twice: first by exact clearing number, then by
                        // the normalised number from BankClearing.GetValnerelClearingNo.
                        string pureValnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(bankClearingNo, false);
                        foreach (Account acc in accColl)
                        {
                            // An exact clearing-number match wins at once and ends the loop.
                            if (string.Equals(acc.Bc, bankClearingNo))
                            {
                                if (acc.AccountId.HasValue)
                                {
                                    accountId = acc.AccountId.Value;
                                    break;
                                }
                            }
                            // A match on the normalised number is only remembered. Later
                            // candidates can replace it, and a later exact match overrides it and
                            // stops the loop.
                            if (string.Equals(BankClearing.Instance.GetValnerelClearingNo(acc.Bc, false), pureValnerelClearingNo))
                            {
                                if (acc.AccountId.HasValue)
                                {
                                    accountId = acc.AccountId.Value;
                                }
                            }
                        }
                        // Guid.Empty when no candidate matched the clearing number in either form.
                        return accountId;
                    }
                    {
                        // Without a clearing number, the first loaded row decides, or Guid.Empty
                        // if its key is null.
                        return accColl[0].AccountId ?? Guid.Empty;
                    }
                }
                else
                {
                    // Each retry builds a fresh query with counter one lower. With the default of
                    // 10, the query runs 11 times in total before Guid.Empty is returned.
                    if (counter == 0)
                    {
                        return Guid.Empty;
                    }
                    else
                    {
                        counter--;

                        return GetAccountIdByEsrInfo(kindOfDB, bankClearingNo, esrInfo, accountType, mandatorId, counter);
                    }
                }
            }
            catch
            {
                // Any exception, including one thrown inside a nested retry, is swallowed and
                // reported only as Guid.Empty.
                return Guid.Empty;
            }
        }

        /// <param name="includeActiveAccountsOnly">
        /// true if only accounts binded to the current mandator should be integrated
        /// </param>
        public static List<Account> GetAccountsByQRIban(string qrIban, bool includeActiveAccountsOnly = false)
        {
            // Always returns a list, which is empty for an empty input or no match.
            var result = new List<Account>();

            if (!string.IsNullOrEmpty(qrIban))
            {
                var collection = new AccountCollection(KindOfDB.Local);
                collection.Query.Where(collection.Query.QRIban.Equal(qrIban));
                if (includeActiveAccountsOnly)
                {
                    // The ActiveAccountIds subquery accepts an active binding to any mandator, not
                    // only the current one.
                    collection.Query.Where(collection.Query.AccountId.In(ActiveAccountIds));
                }

                // The collection is copied item by item into a plain List.
                if (collection.Query.Load())
                {
                    foreach (var item in collection)
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first account whose ESRInfo equals esrInfo exactly, with no padding or
        /// formatting, optionally limited by clearing number and active binding. Returns null when
        /// esrInfo is empty or nothing matches.
        /// </summary>
        public static Account GetAccountIdFromEsrInfo(string clearingNo, string esrInfo, bool includeActiveAccountsOnly = false)
        {
            AccountCollection accColl = new AccountCollection(KindOfDB.Local);

            if (string.IsNullOrEmpty(esrInfo))
            {
                return null;
            }

            Account account = null;

            if (!string.IsNullOrEmpty(clearingNo))
            {
                accColl.Query.Where(accColl.Query.Bc.Equal(clearingNo));
            }

            accColl.Query.Where(accColl.Query.ESRInfo.Equal(esrInfo));

            if (includeActiveAccountsOnly)
            {
                accColl.Query.Where(accColl.Query.AccountId.In(ActiveAccountIds));
            }
            if (accColl.Query.Load())
            {
                account = accColl[0];
            }
            return account;
        }

        public static string GetInactiveAccountNumber(string number)
        {
            // Builds the display text for an inactive account from the String19 resource format
            // and the given number.
            return string.Format(Strings.String19, number);
        }

        /// <summary>
        /// Loads every account in the chosen database, ordered by number, with no mandator filter.
        /// </summary>
        public static AccountCollection GetCollection(KindOfDB kindOfDB)
        {
            AccountCollection accountColl = new AccountCollection(kindOfDB);
            accountColl.Query.OrderBy(accountColl.Query.Number.Ascending);
            accountColl.LoadAll();
            return accountColl;
        }

        /// <summary>
        /// Same type rules as GetAccountsSortedForDropdown. Returns null instead of an empty
        /// collection when nothing matches.
        /// </summary>
        public static AccountCollection GetCollection(KindOfDB kindOfDB, DebitAccountType accountType, bool onlyActive, Int32 mandatorId)
        {
            AccountCollection accountColl = new AccountCollection(kindOfDB);

            accountColl.Query.es.JoinAlias = "ac";
            // The binding query is built on KindOfDB.Local whatever database the account
            // collection uses.
            AccountPerMandatorQuery queryAccMand = new AccountPerMandatorQuery(KindOfDB.Local);
            queryAccMand.es.JoinAlias = "acp";
            accountColl.Query.InnerJoin(queryAccMand).On(accountColl.Query.AccountId.Equal(queryAccMand.AccountId));
            accountColl.Query.Where(queryAccMand.MandatorId.Equal(mandatorId));
            if (onlyActive)
            {
                accountColl.Query.Where(queryAccMand.Active.Equal((int)AccountStatus.Active));
            }
            switch (accountType)
            {
                //Nur Konto, ESR und Save-Postkeontos anzeigen
                case DebitAccountType.All:
                    // All shows every account type except cash.
                    accountColl.Query.Where(accountColl.Query.Type.NotEqual(DebitAccountType.Cash));
                    break;
                case DebitAccountType.Account:
                    accountColl.Query.Where(accountColl.Query.Type.Equal(DebitAccountType.Account));
                    break;
                case DebitAccountType.Card:
                    accountColl.Query.Where(accountColl.Query.Type.Equal(DebitAccountType.Card));
                    break;
                case DebitAccountType.ESR:
                    accountColl.Query.Where(accountColl.Query.Type.Equal(DebitAccountType.ESR));
                    break;
                case DebitAccountType.Save:
                    accountColl.Query.Where(accountColl.Query.Type.NotEqual(DebitAccountType.Cash));
                    accountColl.Query.Where(accountColl.Query.Type.NotEqual(DebitAccountType.ESR));
                    break;
                case DebitAccountType.None:
                    accountColl.Query.Where(accountColl.Query.Type.NotEqual(DebitAccountType.Cash));
                    accountColl.Query.Where(accountColl.Query.Type.NotEqual(DebitAccountType.Account));
                    break;
            }

            if (accountColl.Query.Load())
            {
                return accountColl;
            }

            return null;
        }


        public static int CountAccounts(Int32 mandatorId, bool ignoreInactiveAccount)
        {
            // Counts through the VWAccount view, which exposes MandatorId and Active next to
            // AccountId, so no explicit join is needed here.
            VWAccount account = new VWAccount(KindOfDB.Local);
            account.Query.Where(account.Query.MandatorId.Equal(mandatorId));
            if (ignoreInactiveAccount)
            {
                account.Query.Where(account.Query.Active.Equal(1));
            }
            // The count is selected under the alias "Anzahl" and read back by that name. Load
            // returns true even for a count of 0, because the aggregate returns one row.
            account.Query.Select(account.Query.AccountId.Count().As("Anzahl"));
            if (account.Query.Load())
            {
                return Convert.ToInt32(account.GetColumn("Anzahl"));
            }
            return 0;
        }

        public static AccountCollection GetFilteredCollection()
        {
            // Inverts the ShowInactive setting, which defaults to true, into the activeOnly flag.
            // Inactive accounts are hidden only when the setting is false.
            bool chkFilterInactive = !Settings.GetProfileBool("CCAccounts", "ShowInactive", true);

            return GetFilteredCollection(UserContext.Instance.CurrentMandatorId, true, chkFilterInactive);
        }

        /// <summary>
        /// Current-mandator style listing ordered by number. Returns null when no account matches.
        /// </summary>
        public static AccountCollection GetFilteredCollection(int mandatorId, bool excludeIgnoredClearingNo, bool activeOnly)
        {
            AccountCollection accountColl = new AccountCollection(KindOfDB.Local);
            accountColl.Query.es.JoinAlias = "ac";
            AccountPerMandatorQuery queryAccMand = new AccountPerMandatorQuery(KindOfDB.Local);
            queryAccMand.es.JoinAlias = "acp";
            accountColl.Query.InnerJoin(queryAccMand).On(accountColl.Query.AccountId.Equal(queryAccMand.AccountId));
            accountColl.Query.Where(queryAccMand.MandatorId.Equal(mandatorId));
            //die Ignore PC ausschliessen
            if (excludeIgnoredClearingNo)
            {
                // Clearing number 99999 marks ignored accounts, which this listing leaves out.
                accountColl.Query.Where(accountColl.Query.Bc.NotEqual("99999"));
            }
            if (activeOnly)
            {
                accountColl.Query.Where(queryAccMand.Active.Equal(AccountStatus.Active));
            }
            accountColl.Query.OrderBy(accountColl.Query.Number.Ascending);
            if (accountColl.Query.Load())
            {
                return accountColl;
            }

            return null;
        }
        
        public static AccountCollection GetCHFCollection()
        {
            // Always uses the current mandator and active bindings only. The justActive flag is
            // never false.
            int mandatorId = UserContext.Instance.CurrentMandatorId;
            bool justActive = true;

            AccountCollection accountColl = new AccountCollection(KindOfDB.Local);
            accountColl.Query.es.JoinAlias = "ac";
            AccountPerMandatorQuery queryAccMand = new AccountPerMandatorQuery(KindOfDB.Local);
            queryAccMand.es.JoinAlias = "acp";
            accountColl.Query.InnerJoin(queryAccMand).On(accountColl.Query.AccountId.Equal(queryAccMand.AccountId));
            accountColl.Query.Where(queryAccMand.MandatorId.Equal(mandatorId));
            if (justActive == true)
            {
                accountColl.Query.Where(queryAccMand.Active.Equal(AccountStatus.Active));
            }
            // Exact currency match. Accounts stored as "CHW" by InsertAccount are not included.
            accountColl.Query.Where(accountColl.Query.Currency.Equal("CHF"));
            accountColl.Query.OrderBy(accountColl.Query.Number.Ascending);
            if (accountColl.Query.Load())
            {
                return accountColl;
            }

            return null;
        }

        /// <summary>
        /// Same filters as the parameterless GetFilteredCollection, but returned as a DataTable. An
        /// empty result gives an empty table instead of null.
        /// </summary>
        public static DataTable GetFilteredCollectionTable()
        {
            AccountCollection accountColl = new AccountCollection(KindOfDB.Local);
            accountColl.Query.es.JoinAlias = "ac";
            AccountPerMandatorQuery queryAccMand = new AccountPerMandatorQuery(KindOfDB.Local);
            queryAccMand.es.JoinAlias = "acp";
            accountColl.Query.InnerJoin(queryAccMand).On(accountColl.Query.AccountId.Equal(queryAccMand.AccountId));
            accountColl.Query.Where(queryAccMand.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            //die Ignore PC ausschliessen
            accountColl.Query.Where(accountColl.Query.Bc.NotEqual("99999"));
            // The ShowInactive setting defaults to true. Inactive bindings are filtered out only
            // when it is false.
            if (!Settings.GetProfileBool("CCAccounts", "ShowInactive", true))
                accountColl.Query.Where(queryAccMand.Active.Equal(1));
            accountColl.Query.OrderBy(accountColl.Query.Number.Ascending);

            return accountColl.Query.LoadDataTable();
        }

        public static AccountCollection GetCollectionByBc(KindOfDB kindOfDB, string bc)
        {
            AccountCollection accountColl = new AccountCollection(kindOfDB);
            // Only AccountId is selected, so other properties of the returned entities are not
            // loaded. Returns null when no account has this clearing number.
            accountColl.Query.Select(accountColl.Query.AccountId).Where(accountColl.Query.Bc.Equal(bc));
            if (accountColl.Query.Load())
            {
                return accountColl;
            }
            return null;
        }

        public static string DisplayFormat(string account, int? type)
        {
            // Formats with IBANFunc first. ESR accounts are then reformatted again with
            // ESRFunc.DisplayFormatPK. A null type skips the second step.
            string account_displayFormat = IBANFunc.DisplayFormat(account);
            //wenn ESR-Konto / Post-Konto
            if (type == (int)DebitAccountType.ESR)
            {
                account_displayFormat = ESRFunc.DisplayFormatPK(account_displayFormat);
            }

            return account_displayFormat;
        }

        public static AccountCollection GetAccountsWithEsrInfo()
        {
            // Lists accounts in the local database whose ESRInfo is neither null nor empty, with
            // no mandator filter.
            AccountCollection accountCollection = new AccountCollection(KindOfDB.Local);
            accountCollection.Query.Where(accountCollection.Query.ESRInfo.IsNotNull());
            accountCollection.Query.Where(accountCollection.Query.ESRInfo.NotEqual(""));
            accountCollection.Query.Load();

            return accountCollection;
        }

        public static bool UpdateAccountEsrInfo(Guid accountId, string besrId)
        {
            bool bRet = false;
            // Failure is reported through LastErrorMessage. A missing account sets the String1
            // resource text, and an exception sets its message.
            UserContext.Instance.LastErrorMessage = "";
            try
            {
                Account account = new Account(KindOfDB.Local, DbOpenMode.ReadWrite);
                if (!account.LoadByPrimaryKey(accountId))
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
                account.ESRInfo = besrId;
                // On ESR accounts the stored value goes through TransferFormatTN. Other account
                // types keep besrId exactly as given.
                if (account.Type == (int)DebitAccountType.ESR)
                {
                    account.ESRInfo = ESRFunc.TransferFormatTN(account.ESRInfo);
                }
                account.Save();
                bRet = true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                bRet = false;
            }
            return bRet;
        }

        /// <param name="includeIgnored">wenn true, werden auch die Konten mit der Clearingnummer 99999 inkludiert</param>
        public static Guid GetAccountId(KindOfDB kindOfDB, string strIBAN, string strKonto, bool includeIgnored = true)
        {
            // Tries the IBAN first, then the plain number. The first non-empty id wins.
            Guid accountId = Guid.Empty;

            if (!string.IsNullOrEmpty(strIBAN))
            {
                accountId = Utilities.GetSafeGuid(Account.GetIDFromAccount(kindOfDB, strIBAN, includeIgnored));
                // The Swiss IBAN fallback only runs when no plain number was given, because
                // otherwise the plain-number lookup below is tried instead.
                if (accountId == Guid.Empty && string.IsNullOrEmpty(strKonto))
                {
                    if (IBANFunc.IsSwissIBAN(strIBAN))
                    {
                        //das übermittelte Konto nicht in der App gefunden - weiter prüfen, ggf. die Kontostruktur 9493CC1...10 dezimal in Konto/BC umwandeln 
                        accountId = GetSwissAccountIdByDerivedInfoFromIBAN(kindOfDB, strIBAN, includeIgnored);
                    }
                }
            }
            // Also reached when the IBAN was empty, and when the IBAN and its fallback found
            // nothing.
            if (accountId == Guid.Empty && !string.IsNullOrEmpty(strKonto))
            {
                accountId = Utilities.GetSafeGuid(Account.GetIDFromAccount(kindOfDB, strKonto, includeIgnored));
            }

            return accountId;
        }
        
        public bool IsActive(int mandatorId)
        {
            // Uses the lazily loaded binding collection. The first access queries all bindings of
            // this account, and later calls reuse them.
            var activeMan = AccountPerMandatorCollectionByAccountId.FirstOrDefault(entity => entity.MandatorId == mandatorId);
            if (activeMan != null)
            {
                if (activeMan.Active != null)
                    return activeMan.Active.Value;
            }

            // No binding for that mandator, or one with a null Active value, counts as inactive.
            return false;
        }

        public bool IsActive()
        {
            // An unsaved entity without a key is treated as inactive.
            if (AccountId == null)
                return false;

            // Unlike the overload above, this queries the bindings fresh on each call and checks
            // the current mandator.
            AccountPerMandator activeMan = AccountPerMandator.GetCollection(AccountId.Value, DbOpenMode.ReadOnly).FirstOrDefault(entity => entity.MandatorId == UserContext.Instance.CurrentMandatorId);
            if (activeMan != null)
            {
                if (activeMan.Active != null)
                    return activeMan.Active.Value;
            }
            return false;
        }

        public static bool IsSameRealWorldAccount(Account account0, Account account1)
        {
            string number0 = RemoveAccountNumberFormatting(account0.Number);
            string number1 = RemoveAccountNumberFormatting(account1.Number);
            // Clearing numbers and numbers are compared without regard to case, and only dashes
            // are ignored. Example: "01-1234-5" and "0112345" with equal Bc are the same account,
            // but a number with spaces is not.
            return string.Compare(account0.Bc, account1.Bc, true) == 0 && string.Compare(number0, number1, true) == 0;
        }

        private static string RemoveAccountNumberFormatting(string formattedNumber)
        {
            return formattedNumber.Replace("-", "");
        }


        public override string ToString()
        {
            // Same formatting as the static DisplayFormat, applied to this entity's Number and
            // Type.
            string account_displayFormat = IBANFunc.DisplayFormat(this.Number);
            //wenn ESR-Konto / Post-Konto
            if (this.Type == (int)DebitAccountType.ESR)
            {
                account_displayFormat = ESRFunc.DisplayFormatPK(account_displayFormat);
            }

            return account_displayFormat;
        }

        /// <summary>
        /// Returns a fresh, unloaded query on every access. The callers embed it as an IN subquery
        /// of ids of accounts that have an active binding to any mandator.
        /// </summary>
        private static AccountPerMandatorQuery ActiveAccountIds
        {
            get
            {
                AccountPerMandatorCollection accPerMandColl = new AccountPerMandatorCollection(KindOfDB.Local);
                accPerMandColl.Query.Select(accPerMandColl.Query.AccountId);
                accPerMandColl.Query.Where(accPerMandColl.Query.Active.Equal(true));

                return accPerMandColl.Query;
            }
        }

        /// <summary>
        /// Loads all active bindings of all mandators on every access. The result is not cached.
        /// </summary>
        private static AccountPerMandatorCollection ActiveAccounts
        {
            get
            {
                var accPerMandColl = new AccountPerMandatorCollection(KindOfDB.Local);
                accPerMandColl.Query.Where(accPerMandColl.Query.Active.Equal(true));
                accPerMandColl.Query.Load();

                return accPerMandColl;
            }
        }

        /// <param name="includeIgnored">wenn true, werden auch die Konten mit der Clearingnummer 99999 inkludiert</param>
        private static Guid GetSwissAccountIdByDerivedInfoFromIBAN(KindOfDB kindOfDB, string strIBAN, bool includeIgnored = true)
        {
            // Non-Swiss IBANs cannot be broken into clearing and account number here, so they
            // never match.
            if (!IBANFunc.IsSwissIBAN(strIBAN))
                return Guid.Empty;

            // Leading zeros are removed so that stored numbers, compared below with zeros, spaces
            // and dashes removed, match regardless of padding.
            var strKontoNr = IBANFunc.GetAccountNrFromSwissIBAN(strIBAN).TrimStart('0');
            // Passes true for includeIgnored, so candidates with clearing number 99999 are
            // included at this step.
            var accounts = Account.GetAccountsByBCAndRawAccountNr(IBANFunc.ExtractClearing(strIBAN), strKontoNr, true);
            // Candidates come ordered by LastUpdate, newest first, so the most recently updated
            // exact match wins.
            foreach (var acc in accounts)
            {
                // Rechecks each LIKE candidate on its normalised digits, because the pattern also
                // accepts numbers with extra characters between the digits.
                if (!string.IsNullOrEmpty(acc.Number) && acc.Number.Replace(" ", "").Replace("-", "").TrimStart('0') == strKontoNr)
                {
                    return Utilities.GetSafeGuid(acc.AccountId);
                }
                // PropNumber is checked too, but only rows whose Number already matched the LIKE
                // pattern reach this test.
                if (!string.IsNullOrEmpty(acc.PropNumber) && acc.PropNumber.Replace(" ", "").Replace("-", "").TrimStart('0') == strKontoNr)
                {
                    return Utilities.GetSafeGuid(acc.AccountId);
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// ignores all non-digits in account nr
        /// </summary>
        /// <param name="strRawAccountNr">must not be NULL or empty, leading zeros are removed</param>
        /// <param name="includeIgnored">wenn true, werden auch die Konten mit der Clearingnummer 99999 inkludiert</param>
        private static AccountCollection GetAccountsByBCAndRawAccountNr(string strBC, string strRawAccountNr, bool includeIgnored = true, bool includeActiveAccountsOnly = false)
        {
            AccountCollection accColl = new AccountCollection(KindOfDB.Local);
            // The clearing number must match exactly, with no zero trimming.
            accColl.Query.Where(accColl.Query.Bc.Equal(strBC));

            StringBuilder nonDigitsIgnoredAccountNr = new StringBuilder();
            // Builds a LIKE pattern from all characters but the last in order, then the last
            // character, so formatting characters between digits are tolerated.
            // Example: "1234" gives "%1%2%3%4" and "1123" gives "%1%1%2%3"; callers recheck the
            // exact digits afterwards.
            foreach (char number in strRawAccountNr.Take(strRawAccountNr.Length - 1))
            {
                nonDigitsIgnoredAccountNr.AppendFormat("%{0}", number);
            }
            nonDigitsIgnoredAccountNr.AppendFormat("%{0}", strRawAccountNr[strRawAccountNr.Length - 1]);
            // The pattern is applied to Number only, not to PropNumber.
            accColl.Query.Where(accColl.Query.And(accColl.Query.Number.Like(nonDigitsIgnoredAccountNr.ToString())));

            if (includeActiveAccountsOnly)
                accColl.Query.Where(accColl.Query.And(accColl.Query.AccountId.In(ActiveAccountIds)));

            // Excludes clearing number 99999 only when includeIgnored is false.
            if (!includeIgnored)
                accColl.Query.Where(accColl.Query.Bc != "99999");

            // Sorted newest first so callers that take the first exact match prefer the most
            // recently updated account.
            accColl.Query.OrderBy(accColl.Query.LastUpdate.Descending);
            accColl.Query.Load();

            return accColl;
        } 

        /// <summary>
        /// Prepares a new row: assigns a fresh Guid key and a structured holder address type. Save
        /// would reject a row whose address type is Invalid.
        /// </summary>
        public virtual void AddNew()
        {
            AccountId = Guid.NewGuid();
            HolderAddressType = AddressType.Structured;
        }

        /// <summary>
        /// Exposes the base debugger view. The class's DebuggerDisplay attribute refers to it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }

        /// <summary>
        /// Factory used by the EntitySpaces framework. The new entity uses the default connection,
        /// not this one's database kind.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new Account();
        }

        public override void Save()
        {
            // Refuses to persist while the address type is Invalid, before any database work
            // starts.
            if (HolderAddressType == AddressType.Invalid)
            {
                throw new Exception("Invalid Account.AddressType");
            }

            // The outer call clears the flag and hands the entity to SaveEntityWithRetry. If that
            // helper saves by calling Save again, the cleared flag sends the nested call to
            // base.Save instead of looping. The finally block restores the flag even when every
            // attempt fails.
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
        /// Read-only by default. Pass DbOpenMode.ReadWrite when the loaded entity will be changed
        /// or deleted, as the delete helpers do.
        /// </summary>
        public static Account Load(Guid accountId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";
            Account account = new Account(KindOfDB.Local, dbOpenMode);
            try
            {
                if (account.LoadByPrimaryKey(accountId))
                {
                    return account;
                }
                // A missing key returns null without setting a message. Only exceptions fill
                // LastErrorMessage.
                return null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes without checking bindings or references. A constraint failure comes back as
        /// false, with the database message in LastErrorMessage.
        /// </summary>
        public static bool Delete(Guid accountId)
        {
            UserContext.Instance.LastErrorMessage = "";
            Account account = new Account(KindOfDB.Local, DbOpenMode.ReadWrite);
            try
            {
                if (account.LoadByPrimaryKey(accountId))
                {
                    account.MarkAsDeleted();
                    account.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        public static void DeleteOptimistic(Guid accountId)
        {
            // Deletes by key without reading the row first. AcceptChanges makes the key-only
            // entity count as unchanged existing data, so MarkAsDeleted followed by Save produces
            // a delete for that key.
            Account account = new Account { AccountId = accountId };
            account.AcceptChanges();
            account.MarkAsDeleted();
            account.Save();
        }

        public static void DeleteOptimistic(Guid accountId, esSqlAccessType sqlAccessType)
        {
            // Same key-only delete, passing the access type through to Save.
            Account account = new Account { AccountId = accountId };
            account.AcceptChanges();
            account.MarkAsDeleted();
            account.Save(sqlAccessType);
        }

        /// <summary>
        /// Lets an Account be used wherever an AccountProxyStub is expected, by wrapping it in a
        /// new stub.
        /// </summary>
        public static implicit operator AccountProxyStub(Account entity)
        {
            return new AccountProxyStub(entity);
        }

        public static esPrefetchMap Prefetch_AccountPerMandatorCollectionByAccountId
        {
            get
            {
                // Describes how to prefetch this child collection: join
                // AccountPerMandator.AccountId to Account.AccountId and place the results into the
                // property named here.
                return new esPrefetchMap
                {
                    PrefetchDelegate = AccountPerMandatorCollectionByAccountId_Delegate,
                    PropertyName = "AccountPerMandatorCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void AccountPerMandatorCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Builds one link of the prefetch join chain. The parent Account query gets the next
            // alias, and the child query comes from the previous link or is created here.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            AccountPerMandatorQuery me = data.You != null ? data.You as AccountPerMandatorQuery : new AccountPerMandatorQuery(data.NextAlias());

            // The first link becomes the root query, to which every further join is attached.
            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            // Hands the parent query on as the next link's child, so deeper prefetch levels join
            // onward from Account.
            data.You = parent;
        }

        [XmlIgnore]
        public AccountPerMandatorCollection AccountPerMandatorCollectionByAccountId
        {
            get
            {
                // Built once and cached. The child collection copies this entity's connection name
                // and string so it reads and writes the same database.
                if (_AccountPerMandatorCollectionByAccountId == null)
                {
                    _AccountPerMandatorCollectionByAccountId = new AccountPerMandatorCollection();
                    _AccountPerMandatorCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _AccountPerMandatorCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    // Registers the collection to be saved together with this entity, which is how
                    // changes to the bindings are persisted by a call to Save.
                    SetPostSave("AccountPerMandatorCollectionByAccountId", _AccountPerMandatorCollectionByAccountId);

                    // A new entity without a key gets an empty collection and no foreign key.
                    if (AccountId != null)
                    {
                        // Loads all bindings of this account unless lazy loading is disabled. The
                        // foreign key is recorded either way, so new bindings added to the
                        // collection are tied to this account.
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _AccountPerMandatorCollectionByAccountId.Query.Where(_AccountPerMandatorCollectionByAccountId.Query.AccountId == AccountId);
                            _AccountPerMandatorCollectionByAccountId.Query.Load();
                        }
                        _AccountPerMandatorCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _AccountPerMandatorCollectionByAccountId;
            }
            set
            {
                // Only null may be assigned. This drops the cache and the save registration, so
                // the next get reloads from the database.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_AccountPerMandatorCollectionByAccountId != null)
                {
                    RemovePostSave("AccountPerMandatorCollectionByAccountId");
                    _AccountPerMandatorCollectionByAccountId = null;
                }
            }
        }

        public static esPrefetchMap Prefetch_AccountTransactionCollectionByAccountId
        {
            get
            {
                // Prefetch map for the account's transactions, joined on AccountId like the
                // bindings above.
                return new esPrefetchMap
                {
                    PrefetchDelegate = AccountTransactionCollectionByAccountId_Delegate,
                    PropertyName = "AccountTransactionCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void AccountTransactionCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Same join-chain step as the binding delegate, with AccountTransactionQuery as the
            // child.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            AccountTransactionQuery me = data.You != null ? data.You as AccountTransactionQuery : new AccountTransactionQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            data.You = parent;
        }

        [XmlIgnore]
        public AccountTransactionCollection AccountTransactionCollectionByAccountId
        {
            get
            {
                // Lazy transaction collection. It is cached, uses the same database, is saved with
                // this entity and is loaded by AccountId unless lazy loading is off.
                if (_AccountTransactionCollectionByAccountId == null)
                {
                    _AccountTransactionCollectionByAccountId = new AccountTransactionCollection();
                    _AccountTransactionCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _AccountTransactionCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    SetPostSave("AccountTransactionCollectionByAccountId", _AccountTransactionCollectionByAccountId);

                    if (AccountId != null)
                    {
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _AccountTransactionCollectionByAccountId.Query.Where(_AccountTransactionCollectionByAccountId.Query.AccountId == AccountId);
                            _AccountTransactionCollectionByAccountId.Query.Load();
                        }
                        _AccountTransactionCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _AccountTransactionCollectionByAccountId;
            }
            set
            {
                // Assigning null resets the cache. Any other value throws.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_AccountTransactionCollectionByAccountId != null)
                {
                    RemovePostSave("AccountTransactionCollectionByAccountId");
                    _AccountTransactionCollectionByAccountId = null;
                }
            }
        }

        public static esPrefetchMap Prefetch_CategoryRouleCollectionByAccountId
        {
            get
            {
                // Prefetch map for CategoryRoule rows joined on AccountId.
                return new esPrefetchMap
                {
                    PrefetchDelegate = CategoryRouleCollectionByAccountId_Delegate,
                    PropertyName = "CategoryRouleCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void CategoryRouleCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Join-chain step with CategoryRouleQuery as the child.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            CategoryRouleQuery me = data.You != null ? data.You as CategoryRouleQuery : new CategoryRouleQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            data.You = parent;
        }

        [XmlIgnore]
        public CategoryRouleCollection CategoryRouleCollectionByAccountId
        {
            get
            {
                // Lazy CategoryRoule collection, built and loaded like the binding collection
                // above.
                if (_CategoryRouleCollectionByAccountId == null)
                {
                    _CategoryRouleCollectionByAccountId = new CategoryRouleCollection();
                    _CategoryRouleCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _CategoryRouleCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    SetPostSave("CategoryRouleCollectionByAccountId", _CategoryRouleCollectionByAccountId);

                    if (AccountId != null)
                    {
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _CategoryRouleCollectionByAccountId.Query.Where(_CategoryRouleCollectionByAccountId.Query.AccountId == AccountId);
                            _CategoryRouleCollectionByAccountId.Query.Load();
                        }
                        _CategoryRouleCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _CategoryRouleCollectionByAccountId;
            }
            set
            {
                // Assigning null resets the cache. Any other value throws.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_CategoryRouleCollectionByAccountId != null)
                {
                    RemovePostSave("CategoryRouleCollectionByAccountId");
                    _CategoryRouleCollectionByAccountId = null;
                }
            }
        }

        public static esPrefetchMap Prefetch_EsrStatementCollectionByAccountId
        {
            get
            {
                // Prefetch map for ESR statements joined on AccountId.
                return new esPrefetchMap
                {
                    PrefetchDelegate = EsrStatementCollectionByAccountId_Delegate,
                    PropertyName = "EsrStatementCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void EsrStatementCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Join-chain step with EsrStatementQuery as the child.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            EsrStatementQuery me = data.You != null ? data.You as EsrStatementQuery : new EsrStatementQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            data.You = parent;
        }

        [XmlIgnore]
        public EsrStatementCollection EsrStatementCollectionByAccountId
        {
            get
            {
                // Lazy ESR statement collection, built and loaded like the binding collection
                // above.
                if (_EsrStatementCollectionByAccountId == null)
                {
                    _EsrStatementCollectionByAccountId = new EsrStatementCollection();
                    _EsrStatementCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _EsrStatementCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    SetPostSave("EsrStatementCollectionByAccountId", _EsrStatementCollectionByAccountId);

                    if (AccountId != null)
                    {
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _EsrStatementCollectionByAccountId.Query.Where(_EsrStatementCollectionByAccountId.Query.AccountId == AccountId);
                            _EsrStatementCollectionByAccountId.Query.Load();
                        }
                        _EsrStatementCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _EsrStatementCollectionByAccountId;
            }
            set
            {
                // Assigning null resets the cache. Any other value throws.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_EsrStatementCollectionByAccountId != null)
                {
                    RemovePostSave("EsrStatementCollectionByAccountId");
                    _EsrStatementCollectionByAccountId = null;
                }
            }
        }

        public static esPrefetchMap Prefetch_PaymentCollectionByAccountId
        {
            get
            {
                // Prefetch map for payments joined on AccountId.
                return new esPrefetchMap
                {
                    PrefetchDelegate = PaymentCollectionByAccountId_Delegate,
                    PropertyName = "PaymentCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void PaymentCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Join-chain step with PaymentQuery as the child.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            PaymentQuery me = data.You != null ? data.You as PaymentQuery : new PaymentQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            data.You = parent;
        }

        [XmlIgnore]
        public PaymentCollection PaymentCollectionByAccountId
        {
            get
            {
                // Lazy payment collection. DeleteIncludingReferrers reads this property so the
                // payments are loaded, marked deleted and saved with the account.
                if (_PaymentCollectionByAccountId == null)
                {
                    _PaymentCollectionByAccountId = new PaymentCollection();
                    _PaymentCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _PaymentCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    SetPostSave("PaymentCollectionByAccountId", _PaymentCollectionByAccountId);

                    if (AccountId != null)
                    {
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _PaymentCollectionByAccountId.Query.Where(_PaymentCollectionByAccountId.Query.AccountId == AccountId);
                            _PaymentCollectionByAccountId.Query.Load();
                        }
                        _PaymentCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _PaymentCollectionByAccountId;
            }
            set
            {
                // Assigning null resets the cache. Any other value throws.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PaymentCollectionByAccountId != null)
                {
                    RemovePostSave("PaymentCollectionByAccountId");
                    _PaymentCollectionByAccountId = null;
                }
            }
        }

        public static esPrefetchMap Prefetch_PaymentListItemCollectionByAccountId
        {
            get
            {
                // Prefetch map for payment list items joined on AccountId.
                return new esPrefetchMap
                {
                    PrefetchDelegate = PaymentListItemCollectionByAccountId_Delegate,
                    PropertyName = "PaymentListItemCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void PaymentListItemCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Join-chain step with PaymentListItemQuery as the child.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            PaymentListItemQuery me = data.You != null ? data.You as PaymentListItemQuery : new PaymentListItemQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            data.You = parent;
        }

        [XmlIgnore]
        public PaymentListItemCollection PaymentListItemCollectionByAccountId
        {
            get
            {
                // Lazy payment list item collection, also used by DeleteIncludingReferrers to
                // remove the account's list items.
                if (_PaymentListItemCollectionByAccountId == null)
                {
                    _PaymentListItemCollectionByAccountId = new PaymentListItemCollection();
                    _PaymentListItemCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _PaymentListItemCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    SetPostSave("PaymentListItemCollectionByAccountId", _PaymentListItemCollectionByAccountId);

                    if (AccountId != null)
                    {
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _PaymentListItemCollectionByAccountId.Query.Where(_PaymentListItemCollectionByAccountId.Query.AccountId == AccountId);
                            _PaymentListItemCollectionByAccountId.Query.Load();
                        }
                        _PaymentListItemCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _PaymentListItemCollectionByAccountId;
            }
            set
            {
                // Assigning null resets the cache. Any other value throws.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PaymentListItemCollectionByAccountId != null)
                {
                    RemovePostSave("PaymentListItemCollectionByAccountId");
                    _PaymentListItemCollectionByAccountId = null;
                }
            }
        }

        public static esPrefetchMap Prefetch_PlannedTransactionCollectionByAccountId
        {
            get
            {
                // Prefetch map for planned transactions joined on AccountId.
                return new esPrefetchMap
                {
                    PrefetchDelegate = PlannedTransactionCollectionByAccountId_Delegate,
                    PropertyName = "PlannedTransactionCollectionByAccountId",
                    MyColumnName = "AccountId",
                    ParentColumnName = "AccountId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void PlannedTransactionCollectionByAccountId_Delegate(esPrefetchParameters data)
        {
            // Join-chain step with PlannedTransactionQuery as the child.
            AccountQuery parent = new AccountQuery(data.NextAlias());
            PlannedTransactionQuery me = data.You != null ? data.You as PlannedTransactionQuery : new PlannedTransactionQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.AccountId == me.AccountId);
            data.You = parent;
        }

        [XmlIgnore]
        public PlannedTransactionCollection PlannedTransactionCollectionByAccountId
        {
            get
            {
                // Lazy planned transaction collection, built and loaded like the binding
                // collection above.
                if (_PlannedTransactionCollectionByAccountId == null)
                {
                    _PlannedTransactionCollectionByAccountId = new PlannedTransactionCollection();
                    _PlannedTransactionCollectionByAccountId.es.Connection.Name = base.es.Connection.Name;
                    _PlannedTransactionCollectionByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    SetPostSave("PlannedTransactionCollectionByAccountId", _PlannedTransactionCollectionByAccountId);

                    if (AccountId != null)
                    {
                        if (!base.es.IsLazyLoadDisabled)
                        {
                            _PlannedTransactionCollectionByAccountId.Query.Where(_PlannedTransactionCollectionByAccountId.Query.AccountId == AccountId);
                            _PlannedTransactionCollectionByAccountId.Query.Load();
                        }
                        _PlannedTransactionCollectionByAccountId.fks.Add("AccountId", AccountId);
                    }
                }
                return _PlannedTransactionCollectionByAccountId;
            }
            set
            {
                // Assigning null resets the cache. Any other value throws.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PlannedTransactionCollectionByAccountId != null)
                {
                    RemovePostSave("PlannedTransactionCollectionByAccountId");
                    _PlannedTransactionCollectionByAccountId = null;
                }
            }
        }

        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;

            // Maps a prefetch property name to its collection through the getters above, which
            // also sets up the connection and save registration. An unknown name returns null.
            switch (name)
            {
                case "AccountPerMandatorCollectionByAccountId":
                    coll = this.AccountPerMandatorCollectionByAccountId;
                    break;
                case "AccountTransactionCollectionByAccountId":
                    coll = this.AccountTransactionCollectionByAccountId;
                    break;
                case "CategoryRouleCollectionByAccountId":
                    coll = this.CategoryRouleCollectionByAccountId;
                    break;
                case "EsrStatementCollectionByAccountId":
                    coll = this.EsrStatementCollectionByAccountId;
                    break;
                case "PaymentCollectionByAccountId":
                    coll = this.PaymentCollectionByAccountId;
                    break;
                case "PaymentListItemCollectionByAccountId":
                    coll = this.PaymentListItemCollectionByAccountId;
                    break;
                case "PlannedTransactionCollectionByAccountId":
                    coll = this.PlannedTransactionCollectionByAccountId;
                    break;
            }

            return coll;
        }

        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            // Lists the seven child collections as hierarchical properties. Each is paired with a
            // blank entity of its item type, which describes that collection's columns.
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

            props.Add(new esPropertyDescriptor(this, "AccountPerMandatorCollectionByAccountId", typeof(AccountPerMandatorCollection), new AccountPerMandator()));
            props.Add(new esPropertyDescriptor(this, "AccountTransactionCollectionByAccountId", typeof(AccountTransactionCollection), new AccountTransaction()));
            props.Add(new esPropertyDescriptor(this, "CategoryRouleCollectionByAccountId", typeof(CategoryRouleCollection), new CategoryRoule()));
            props.Add(new esPropertyDescriptor(this, "EsrStatementCollectionByAccountId", typeof(EsrStatementCollection), new EsrStatement()));
            props.Add(new esPropertyDescriptor(this, "PaymentCollectionByAccountId", typeof(PaymentCollection), new Payment()));
            props.Add(new esPropertyDescriptor(this, "PaymentListItemCollectionByAccountId", typeof(PaymentListItemCollection), new PaymentListItem()));
            props.Add(new esPropertyDescriptor(this, "PlannedTransactionCollectionByAccountId", typeof(PlannedTransactionCollection), new PlannedTransaction()));

            return props;
        }
    }
}
