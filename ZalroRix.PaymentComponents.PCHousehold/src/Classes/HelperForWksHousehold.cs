/*
 * Supports cash pooling across accounts. AccountParameters loads the stored parameter rows for
 * active accounts and adds an item for each listed account that has no row. It sorts these items
 * into the static creditLimitList. ComputeCashFields then classifies each checked account by its
 * balance against its bounds. TransferAmounts uses those results to plan Movement entries that
 * cover shortfalls and pass surpluses on to target accounts, and save writes the items back. All
 * of this runs on shared static state, so Load, or Init, must come before the others, and
 * ComputeCashFields must come before TransferAmounts. The two category classes sort by amount in
 * descending order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using System;
using EntitySpaces.Core;
using ZalroRix.Shared.GUI.Controls;
using EntitySpaces.Interfaces;
using System.Data.Common;




namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    /// <summary>
    /// Category total that sorts largest first. The two-argument constructor sets count to 0.
    /// </summary>
    public class CategoryItem : IComparable
    {
        public string category;
        public double amount;
        public int count;

        public CategoryItem(string category, double amount)
            : this(category, amount, 0)
        {
        }

        public CategoryItem(string category, double amount, int count)
        {
            this.category = category;
            this.amount = amount;
            this.count = count;
        }

        /// <summary>
        /// The comparison is negated, so List.Sort puts higher amounts first. Any object that is
        /// not a CategoryItem throws InvalidCastException, and null throws NullReferenceException
        /// when its amount is read.
        /// </summary>
        public int CompareTo(object obj)
        {
            CategoryItem entry2 = (CategoryItem)obj;
            return this.amount.CompareTo(entry2.amount) * -1;
        }
    }
    /// <summary>
    /// Same ordering as CategoryItem, but with a decimal amount and a cost center.
    /// </summary>
    public class CategoryCostCenterItem : IComparable
    {
        public string category;
        public decimal amount;
        public int count;
        public string costCenter;

        public CategoryCostCenterItem(string category, string costCenter, decimal amount)
            : this(category, costCenter, amount, 0)
        {

        }
        public CategoryCostCenterItem(string category, string costCenter, decimal amount, int count)
        {
            this.category = category;
            this.costCenter = costCenter;
            this.amount = amount;
            this.count = count;
        }
        public int CompareTo(object obj)
        {
            CategoryCostCenterItem entry2 = (CategoryCostCenterItem)obj;
            return this.amount.CompareTo(entry2.amount) * -1;
        }

    }


    /// <summary>
    /// One row of the cash pooling list. The values edited in the grid are held as text: Checked
    /// and IsTargetAccount hold the result of ToString, and elsewhere only the exact text "True"
    /// counts as set. The lower-case fields are worked figures that ComputeCashFields and
    /// TransferAmounts fill in.
    /// </summary>
    public class AccountParameterItem
    {
        #region Properties
        public Guid AccountParameterId { get; set; }
        public Nullable<Guid> AccountId { get; set; }
        public string Account { get; set; }
        public string CreditLimit { get; set; }
        public string InterestCredit { get; set; }
        public string InterestOverdraft { get; set; }
        public string Checked { get; set; }
        public string IsTargetAccount { get; set; }
        public string UpperBasicAmount { get; set; }
        public string LowerBasicAmount { get; set; }
        public string SuggestedMovementAmount { get; set; }



        public decimal balance;
        public decimal minus;
        public decimal reserve;
        public decimal plus;
        public decimal delta;

        #endregion
    }

    public static class AccountParameters
    {
        /// <summary>
        /// Cache of loaded accounts keyed by account number. Load recreates it, and any use of
        /// GetAccount before then throws NullReferenceException.
        /// </summary>
        public static Dictionary<string, Account> myAccounts { get; set; }
        /// <summary>
        /// Working list shared by every method here. Load fills it, sorts it and replaces it.
        /// </summary>
        public static List<AccountParameterItem> creditLimitList;
        public static decimal totalMinus = 0;
        public static decimal totalReserve = 0;
        public static decimal totalPlus = 0;
        public static decimal totalAvailabilityCash = 0;
        public static List<Movement> movements;
        /// <summary>
        /// Set only after Load returns, so an Init whose Load threw will try again next time.
        /// </summary>
        public static bool initialized = false;
        public static char Separator = '\t';
        public static char NewLine = '\n';
        public static void Init()
        {
            if (initialized == false)
            {
                Load();

                initialized = true;
            }
        }

        /// <summary>
        /// First account is credit account, the second a account with positive saldi.
        /// </summary>
        /// <returns></returns>
        private static List<AccountParameterItem> SortAccounts()
        {
            List<AccountParameterItem> ac = new List<AccountParameterItem>();
            AccountParameterItem selAc1 = null;
            AccountParameterItem selAc2 = null;
            double selAmount1 = 0;
            // Each pass picks one item, moves it to ac and removes it from creditLimitList, so the
            // loop ends with the source list empty. A candidate is replaced by a later item whose
            // balance is negative, when either that item's overdraft interest is higher or
            // selAmount1 is not negative. selAmount1 is read once per pass, from the item at index
            // 0. Example: A is 500, B is −200 at 5 and C is −100 at 8. Pass one selects B and then
            // C, pass two selects B, and the result is C, B, A.
            while (creditLimitList.Count > 0)
            {
                selAc1 = creditLimitList[0];
                // Every item Load adds carries an AccountId, so Value can be read here.
                Account account1 = AccountParameters.GetAccount(selAc1.AccountId.Value);
                selAmount1 = AccountParameters.GetAccountBalance(selAc1.AccountId.Value);
                for (int x = 1; x < creditLimitList.Count; x++)
                {
                    selAc2 = creditLimitList[x];
                    Account account2 = AccountParameters.GetAccount(selAc2.AccountId.Value);
                    double amountInterest2 = AccountParameters.GetAccountBalance(selAc2.AccountId.Value);
                    double interest1 = 1.0;
                    // TryParse writes 0 on failure, so an overdraft interest that cannot be parsed
                    // counts as 0, not 1.0.
                    double.TryParse(selAc1.InterestOverdraft, out interest1);
                    double interest2 = 1.0;
                    double.TryParse(selAc2.InterestOverdraft, out interest2);
                    if (amountInterest2 < 0)
                        if (interest1 < interest2 || selAmount1 >= 0)
                        {
                            selAc1 = selAc2;
                        }
                }
                ac.Add(selAc1);
                creditLimitList.Remove(selAc1);
            }
            return ac;
        }

        public static void Load()
        {
            // Reloading clears the account cache, so balances are read fresh.
            myAccounts = new Dictionary<string, Account>();
            AccountParameterCollection coll = new AccountParameterCollection(KindOfDB.DbProgram, DbOpenMode.ReadOnly);
            coll.LoadAll();
            creditLimitList = new List<AccountParameterItem>();
            foreach (AccountParameter retAccountParameter in coll)
            {
                AccountParameterItem item = new AccountParameterItem();
                item.AccountParameterId = retAccountParameter.Id.Value;

                if (retAccountParameter.AccountId.HasValue)
                {
                    Account account = AccountParameters.GetAccount(retAccountParameter.AccountId.Value);
                    if (account != null)
                    {
                        item.AccountId = retAccountParameter.AccountId;
                        // This display number is what GetTargetAccount later uses to look the
                        // account up again.
                        item.Account = account.GetNumberAsDisplayText();
                    }
                    else
                    {
                        item.Account = "";
                    }
                }
                else
                {
                    item.Account = "";
                }

                item.Checked = retAccountParameter.Checked.ToString();
                item.IsTargetAccount = retAccountParameter.IsTargetAccount.ToString();
                item.CreditLimit = retAccountParameter.CreditLimit.ToString();
                item.InterestCredit = retAccountParameter.InterestCredit.ToString();
                item.InterestOverdraft = retAccountParameter.InterestOverdraft.ToString();
                // A missing bound stays null rather than empty text, so save can write null back
                // in the non-credit-limit branch.
                if (retAccountParameter.UpperBasicAmount.HasValue)
                    item.UpperBasicAmount = retAccountParameter.UpperBasicAmount.ToString();
                else
                    item.UpperBasicAmount = null;
                if (retAccountParameter.LowerBasicAmount.HasValue)
                    item.LowerBasicAmount = retAccountParameter.LowerBasicAmount.ToString();
                else
                    item.LowerBasicAmount = null;
                item.SuggestedMovementAmount = retAccountParameter.SuggestedMovementAmount.ToString();

                if (retAccountParameter.AccountId.HasValue)
                {
                    // Only rows whose account exists and is active for the current mandator reach
                    // the list. A missing account makes GetAccount return null, the IsActive call
                    // then throws, and the catch drops that row.
                    try
                    {
                        if (AccountParameters.GetAccount(retAccountParameter.AccountId.Value).IsActive(UserContext.Instance.CurrentMandatorId))
                        {
                            creditLimitList.Add(item);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            AccountCollection accCollection = Account.GetCHFCollection();

            if (accCollection != null)
            {
                foreach (Account defAccount in accCollection)
                {
                    AccountParameterItem item = new AccountParameterItem();

                    item.Account = defAccount.GetNumberAsDisplayText();

                    // GetItem only searches the items added so far. An account whose parameter row
                    // was left out as inactive therefore gets a fresh item with an empty id here.
                    if (AccountParameters.GetItem(defAccount.AccountId.Value) == null)
                    {
                        // An empty AccountParameterId tells save to create a new row. All text
                        // fields stay null, so the item is neither checked nor a target.
                        item.AccountParameterId = Guid.Empty;
                        item.AccountId = defAccount.AccountId.Value;
                        creditLimitList.Add(item);
                    }
                }
            }
            creditLimitList = AccountParameters.SortAccounts();
        }

        /// <summary>
        /// Writes every item back. isCreditLimitDlg chooses the fields: true writes the credit
        /// limit, both interests and both bounds, and false writes the checked and target flags,
        /// the bounds and the suggested movement.
        /// </summary>
        public static void save(bool isCreditLimitDlg)
        {
            int count = creditLimitList.Count;
            AccountParameterCollection coll = new AccountParameterCollection(KindOfDB.DbProgram);
            coll.LoadAll();

            for (int x = 0; x < count; x++)
            {
                AccountParameterItem ci = creditLimitList[x];
                AccountParameter parameter = null;
                decimal val = 0;
                bool parsed = false;

                // No stored row yet, or the id no longer loads: a new row is created with default
                // values below.
                if (ci.AccountParameterId != System.Guid.Empty)
                {
                    parameter = AccountParameter.Get(ci.AccountParameterId);
                }

                // neuen Eintrag erzeugen
                if (parameter == null)
                {

                    parameter = new AccountParameter(KindOfDB.DbProgram, DbOpenMode.New);
                    parameter.Id = System.Guid.NewGuid();
                    Account account = AccountParameters.GetAccount(ci.AccountId.Value);
                    parameter.AccountId = account.AccountId;
                    parameter.UpperBasicAmount = 0;
                    parameter.Checked = false;
                    parameter.IsTargetAccount = false;
                    parameter.InterestCredit = null;
                    parameter.InterestOverdraft = null;
                    parameter.SuggestedMovementAmount = null;
                }

                if (isCreditLimitDlg)
                {
                    // TryParse leaves 0 when parsing fails, so an empty or null text is stored as
                    // 0 in this branch, including for bounds that are null.
                    decimal.TryParse(ci.CreditLimit, out val);
                    parameter.CreditLimit = val;

                    decimal.TryParse(ci.InterestCredit, out val);
                    parameter.InterestCredit = val;

                    decimal.TryParse(ci.InterestOverdraft, out val);
                    parameter.InterestOverdraft = val;

                    decimal.TryParse(ci.UpperBasicAmount, out val);
                    parameter.UpperBasicAmount = val;

                    decimal.TryParse(ci.LowerBasicAmount, out val);
                    parameter.LowerBasicAmount = val;
                }
                else
                {
                    // Flags that cannot be parsed are saved as false.
                    bool.TryParse(ci.Checked, out parsed);
                    parameter.Checked = parsed;

                    bool.TryParse(ci.IsTargetAccount, out parsed);
                    parameter.IsTargetAccount = parsed;

                    if (ci.UpperBasicAmount != null)
                    {
                        decimal.TryParse(ci.UpperBasicAmount, out val);
                        parameter.UpperBasicAmount = val;
                    }
                    else
                        parameter.UpperBasicAmount = null;
                    if (ci.LowerBasicAmount != null)
                    {
                        decimal.TryParse(ci.LowerBasicAmount, out val);
                        parameter.LowerBasicAmount = val;
                    }
                    else
                        parameter.LowerBasicAmount = null;
                    if (ci.SuggestedMovementAmount != null)
                    {
                        decimal.TryParse(ci.SuggestedMovementAmount, out val);
                        parameter.SuggestedMovementAmount = val;
                    }
                }

                // Guarantees that the saved flags are never null.
                if (parameter.Checked == null)
                {
                    parameter.Checked = false;
                }
                if (parameter.IsTargetAccount == null)
                {
                    parameter.IsTargetAccount = false;
                }
                parameter.Save();

                // Copies the saved id back into the item, so that a later save updates the same
                // row instead of creating another one.
                creditLimitList[x].AccountParameterId = parameter.Id.Value;
                creditLimitList[x].AccountId = parameter.AccountId.Value;
                creditLimitList[x].Checked = parameter.Checked.ToString();
                creditLimitList[x].IsTargetAccount = parameter.IsTargetAccount.ToString();
            }
        }

        /// <summary>
        /// Linear search with no early exit, so if there are duplicates the last matching item
        /// wins. Returns null when the list is null or nothing matches.
        /// </summary>
        public static AccountParameterItem GetItem(System.Guid accountId)
        {
            AccountParameterItem retVal = null;
            if (AccountParameters.creditLimitList != null)
            {
                foreach (AccountParameterItem ci in AccountParameters.creditLimitList)
                {
                    if (ci.AccountId.HasValue)
                    {
                        if (ci.AccountId.Value == accountId)
                        {
                            retVal = ci;
                        }
                    }
                }
            }
            return retVal;
        }

        public static Account GetAccount(Guid id)
        {
            // The cache is keyed by number but searched by id. A miss loads the account read-only,
            // and a null result is not cached, so an unknown id goes to the database on every
            // call.
            Account cachedAccount = AccountParameters.myAccounts.Values.Where(x => x.AccountId == id).FirstOrDefault();

            if (cachedAccount != null)
                return cachedAccount;

            Account account = Account.Load(id, DbOpenMode.ReadOnly);
            if (account == null)
                return null;
            AccountParameters.myAccounts[account.Number] = account;
            return account;
        }

        /// <summary>
        /// Returns 0 for a missing account or a null balance, converted to double.
        /// </summary>
        public static double GetAccountBalance(Guid accountId)
        {
            Account account = AccountParameters.GetAccount(accountId);
            double balance = 0;
            if (account != null)
            {
                if (account.Balance.HasValue)
                {
                    balance = (double)account.Balance;
                }
            }
            return balance;
        }

        public static Account GetTargetAccount()
        {
            Account targetAccount = null;

            // Scans the whole list, so the last target item whose number resolves to an account is
            // returned. Returns null when there is none.
            for (int index = 0; index < AccountParameters.creditLimitList.Count; index++)
            {
                AccountParameterItem selAccount = (AccountParameterItem)AccountParameters.creditLimitList[index];
                if (selAccount.IsTargetAccount == "True")
                {
                    AccountCollection collAccount = Account.GetAccountsByNr(selAccount.Account, true, false);
                    if (collAccount.Count > 0)
                        targetAccount = collAccount[0];
                }
            }
            return targetAccount;
        }

        public static int GetNbOfTargetAccount()
        {
            int count = 0;

            for (int index = 0; index < AccountParameters.creditLimitList.Count; index++)
            {
                AccountParameterItem selAccount = (AccountParameterItem)AccountParameters.creditLimitList[index];
                if (selAccount.IsTargetAccount == "True")
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Refreshes each balance and resets each delta and suggestion. Only checked items are
        /// classified and summed; unchecked ones count in no total. Bounds that are null or cannot
        /// be parsed count as 0. Example: with upper 1000 and lower 200, a balance of 1500 gives
        /// plus 500, reserve 800 and delta 500; 50 gives minus 150 and delta −150; 600 gives
        /// reserve 400 and delta 0.
        /// </summary>
        public static void ComputeCashFields()
        {
            totalPlus = 0.0m;
            totalReserve = 0.0m;
            totalMinus = 0.0m;
            totalAvailabilityCash = 0.0m;

            foreach (AccountParameterItem selAc in AccountParameters.creditLimitList)
            {
                selAc.SuggestedMovementAmount = "0";
                selAc.delta = 0.0m;
                selAc.balance = (decimal)AccountParameters.GetAccountBalance(selAc.AccountId.Value);
                if (selAc.Checked == "True")
                {
                    // The upper bound is tested first, so it wins if the bounds are reversed.
                    if (selAc.balance > AccountParameters.String2Decimal(selAc.UpperBasicAmount))
                    {
                        selAc.plus = selAc.balance - AccountParameters.String2Decimal(selAc.UpperBasicAmount);
                        totalPlus += selAc.plus;
                        selAc.reserve = AccountParameters.String2Decimal(selAc.UpperBasicAmount) - AccountParameters.String2Decimal(selAc.LowerBasicAmount);
                        totalReserve += selAc.reserve;
                        selAc.delta = selAc.plus;
                        selAc.minus = 0.0m;
                    }
                    else
                        if (selAc.balance < AccountParameters.String2Decimal(selAc.LowerBasicAmount))
                        {
                            selAc.plus = 0.0m;
                            selAc.reserve = 0.0m;
                            selAc.minus = AccountParameters.String2Decimal(selAc.LowerBasicAmount) - selAc.balance;
                            totalMinus += selAc.minus;
                            selAc.delta = -selAc.minus;
                        }
                        else
                        {
                            selAc.plus = 0.0m;
                            selAc.reserve = selAc.balance - AccountParameters.String2Decimal(selAc.LowerBasicAmount);
                            totalReserve += selAc.reserve;
                            selAc.delta = 0.0m;
                            selAc.SuggestedMovementAmount = selAc.delta.ToString();
                            selAc.minus = 0.0m;
                        }
                }
            }
            // Example: plus 500, reserve 800 and minus 150 give 1150.
            totalAvailabilityCash = totalPlus + totalReserve - totalMinus;
        }

        /// <summary>
        /// Returns 0 for null or text that cannot be parsed, using the current culture.
        /// </summary>
        public static decimal String2Decimal(string val)
        {
            decimal result;
            decimal.TryParse(val, out result);
            return result;
        }

        /// <summary>
        /// Needs the delta, reserve and totals set by ComputeCashFields. It builds a fresh
        /// movements list. The first stage covers each shortfall, from surpluses while
        /// restDistribute is above 0 and then from reserves. The second stage splits every surplus
        /// left on accounts that are not targets evenly across the target accounts.
        /// </summary>
        public static void TransferAmounts()
        {
            movements = new List<Movement>();

            List<AccountParameterItem> needAmount = new List<AccountParameterItem>();
            List<AccountParameterItem> additionalAmount = new List<AccountParameterItem>();
            List<AccountParameterItem> reservedAmount = new List<AccountParameterItem>();
            List<AccountParameterItem> targetAccounts = new List<AccountParameterItem>();

            foreach (AccountParameterItem selAc in AccountParameters.creditLimitList)
            {
                if (selAc.Checked == "True")
                {
                    if (selAc.delta > 0)
                        additionalAmount.Add(selAc);
                    if (selAc.delta < 0)
                        needAmount.Add(selAc);
                    if (selAc.reserve > 0)
                        reservedAmount.Add(selAc);
                }
                if (selAc.IsTargetAccount == "True")
                {
                    if (selAc.delta < 0)
                        if (selAc.Checked != "True")
                            needAmount.Add(selAc);
                    targetAccounts.Add(selAc);
                }
            }

            // Tracks how much of totalPlus has not been handed out yet. Once it reaches 0,
            // shortfalls are covered from reserves.
            decimal restDistribute = totalPlus;
            AccountParameterItem fromAc = null;
            AccountParameterItem toAc = null;
            if (totalMinus > 0)
            {
                foreach (AccountParameterItem item in needAmount)
                {
                    // Runs until the shortfall is covered. When no reserve is left, the loop
                    // stops and the rest of the shortfall stays uncovered.
                    while (item.delta < 0)
                    {
                        if (restDistribute > 0)
                        {
                            // Prefers the first surplus that can cover the whole shortfall, and
                            // otherwise takes the first with any surplus left. Example: for a need
                            // of −300 with surpluses of 200 and 500, the 500 account pays 300 and
                            // keeps 200.
                            fromAc = additionalAmount.Where(x => x.delta >= -item.delta).FirstOrDefault();
                            if (fromAc == null)
                                fromAc = additionalAmount.Where(x => x.delta > 0).FirstOrDefault();
                            decimal amount = 0m;
                            if (fromAc.delta >= (-item.delta))
                            {
                                fromAc.delta = fromAc.delta + item.delta;
                                restDistribute = restDistribute + item.delta;
                                amount = -item.delta;
                            }
                            else
                            {
                                amount = fromAc.delta;
                                fromAc.delta = 0;
                                // If restDistribute is smaller than the surplus taken, a movement
                                // of 0 is recorded and restDistribute is cleared. The next pass
                                // then draws on reserves.
                                if (restDistribute >= amount)
                                {
                                    restDistribute = restDistribute - amount;
                                }
                                else
                                {
                                    amount = 0m;
                                    restDistribute = 0m;
                                }
                            }
                            AccountParameters.AddMovement((Guid)fromAc.AccountId, (Guid)item.AccountId, amount);

                            // The suggested movement is the running net per account: what is paid
                            // out subtracts and what is received adds.
                            decimal sug = AccountParameters.String2Decimal(fromAc.SuggestedMovementAmount);
                            sug += -amount;
                            fromAc.SuggestedMovementAmount = sug.ToString();

                            sug = AccountParameters.String2Decimal(item.SuggestedMovementAmount);
                            sug += amount;
                            item.SuggestedMovementAmount = sug.ToString();

                            item.delta = item.delta + amount;
                            AccountParameters.UpdateList(fromAc);
                        }
                        else
                        {
                            // Same choice rule applied to reserves. Example: a need of −150
                            // against a reserve of 100 takes 100, leaves −50, and continues with
                            // the next reserve.
                            fromAc = reservedAmount.Where(x => x.reserve >= -item.delta).FirstOrDefault();
                            if (fromAc == null)
                                fromAc = reservedAmount.Where(x => x.reserve > 0).FirstOrDefault();
                            if (fromAc == null)
                                break;
                            decimal amount = 0.0m;
                            if (fromAc.reserve >= (-item.delta))
                            {
                                fromAc.reserve = fromAc.reserve + item.delta;
                                amount = -item.delta;
                            }
                            else
                            {
                                amount = fromAc.reserve;
                                fromAc.reserve = 0;
                            }
                            AccountParameters.AddMovement((Guid)fromAc.AccountId, (Guid)item.AccountId, amount);

                            decimal sug = AccountParameters.String2Decimal(fromAc.SuggestedMovementAmount);
                            sug += -amount;
                            fromAc.SuggestedMovementAmount = sug.ToString();

                            sug = AccountParameters.String2Decimal(item.SuggestedMovementAmount);
                            sug += amount;
                            item.SuggestedMovementAmount = sug.ToString();

                            item.delta = item.delta + amount;
                            AccountParameters.UpdateList(fromAc);
                        }
                    }
                    AccountParameters.UpdateList(item);
                }
            }

            if (totalPlus > 0)
            {
                int nbTargetAccount = targetAccounts.Count;
                foreach (AccountParameterItem item in additionalAmount)
                {
                    if (item.delta > 0)
                    {
                        if (item.IsTargetAccount != "True")
                        {
                            // Example: a delta of 100 across 3 targets gives 33.33 to each. The
                            // item's own suggestion still drops by its full delta. With no target
                            // account, the decimal division throws DivideByZeroException.
                            decimal amount = AccountParameters.RoundTwoDigit(item.delta / nbTargetAccount);
                            foreach (AccountParameterItem account in targetAccounts)
                            {
                                AccountParameters.AddMovement((Guid)item.AccountId, (Guid)account.AccountId, amount);
                                account.delta = account.delta + amount;

                                decimal sug = AccountParameters.String2Decimal(account.SuggestedMovementAmount);
                                sug += amount;
                                account.SuggestedMovementAmount = sug.ToString();

                                AccountParameters.UpdateList(account);
                            }

                            decimal val = AccountParameters.String2Decimal(item.SuggestedMovementAmount);
                            val += -item.delta;
                            item.SuggestedMovementAmount = val.ToString();

                            item.delta = 0;
                            AccountParameters.UpdateList(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Items are matched by parameter id and account id, so new items that share an empty id
        /// are told apart by their account.
        /// </summary>
        private static void UpdateList(AccountParameterItem itemChanged)
        {
            for (int x = 0; x < creditLimitList.Count; x++)
            {
                if (creditLimitList[x].AccountParameterId == itemChanged.AccountParameterId && creditLimitList[x].AccountId == itemChanged.AccountId)
                    creditLimitList[x] = itemChanged;
            }
        }

        /// <summary>
        /// Returns the last item whose reserve, or whose delta when fromReserve is false, is at
        /// least amount. Returns null if none qualifies.
        /// </summary>
        public static AccountParameterItem GetAmountAccount(decimal amount, bool fromReserve, List<AccountParameterItem> accountParameterList)
        {
            AccountParameterItem cacheItem = null;
            foreach (AccountParameterItem item in accountParameterList)
            {
                if (fromReserve)
                {
                    if (item.reserve >= amount)
                        cacheItem = item;

                }
                else
                {
                    if (item.delta >= amount)
                        cacheItem = item;

                }
            }
            return cacheItem;
        }

        /// <summary>
        /// Truncates toward zero rather than rounding: 12.349 gives 12.34 and −12.349 gives −12.34.
        /// The int cast throws OverflowException once val × 100 falls outside the int range.
        /// </summary>
        public static decimal RoundTwoDigit(decimal val)
        {
            return ((int)(val * 100)) / 100.0m;
        }

        /// <summary>
        /// Movements with the same from-to pair add up into one entry. Direction matters, so a
        /// payment from A to B and one from B to A stay separate.
        /// </summary>
        public static void AddMovement(Guid from, Guid to, decimal amount)
        {
            if (movements == null)
            {
                movements = new List<Movement>();
            }
            string key = string.Format("{0}{1}", from.ToString(), to.ToString());
            Movement mov = movements.Where(x => x.Key == key).FirstOrDefault();
            if (mov != null)
            {
                mov.Amount = mov.Amount + amount;
                return;
            }
            mov = new Movement();
            mov.Key = key;
            mov.From = from;
            mov.To = to;
            mov.Amount = amount;
            movements.Add(mov);
        }


    }

    /// <summary>
    /// One planned transfer. Key is the two ids joined and is used only to find and merge existing
    /// entries.
    /// </summary>
    public class Movement
    {
        public string Key { get; set; }
        public Guid From { get; set; }
        public Guid To { get; set; }
        public decimal Amount { get; set; }
    }
}
