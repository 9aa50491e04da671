/*
 * Holds one account's number, name, currency and closing balance as read-only strings, set once by
 * the internal constructor and visible only within the assembly.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common;
using ZalroRix.Utilities.SharedUtilities;
using System.Security.Cryptography;
using static ZalroRix.Shared.Compression.Targz;

namespace ZalroRix.Utilities.AccountStatements
{
    #region class Account

    class Account
    {     
        internal readonly string AccountNumber;
        internal readonly string AccountName;
        internal readonly string AccountCurrency;
        /// <summary>
        /// The balance is kept as text, so any numeric use must parse it first.
        /// </summary>
        internal readonly string AccountClosingBalance;

        /// <summary>
        /// Stores each argument unchanged with no checks, so null or empty values are kept as
        /// given.
        /// </summary>
        internal Account(string accountNumber, string accountName, string accountCurrency, string accountClosingBalance)
        {
            AccountNumber = accountNumber;
            AccountName = accountName;
            AccountCurrency = accountCurrency;
            AccountClosingBalance = accountClosingBalance;
        }
    }

    #endregion
}
