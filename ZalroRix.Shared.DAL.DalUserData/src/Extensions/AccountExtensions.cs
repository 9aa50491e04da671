/*
 * Builds display text for account numbers and indexes account collections by id. Every display
 * overload ends in the four-string overload, which checks its cases in order. First, an alternate
 * number is shown when the main number passes IBANFunc.IsPostfinanceIBAN and the alternate is
 * present and is not a Swiss IBAN. Next, the main number is shown through ESRFunc.DisplayFormatPK
 * when BC is "9000" or the type is 1, and the number is not a Swiss IBAN. Otherwise the number is
 * IBAN-formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLAZA.CoreLib;
using Sellaza.Welletro.DotNetExtensions;

namespace ZalroRix.Shared.DAL.DalUserData.Extensions
{
    public static class AccountExtensions
    {
        public static string GetNumberAsDisplayText(this Account account)
        {
            if (account != null)
            {
                // A null account gives an empty string instead of reaching the number checks.
                return GetNumberAsDisplayText(account.Number, account.PropNumber, account.Bc, account.Type);
            }
            return string.Empty;
        }

        public static string GetNumberAsDisplayText(this string strNumber, string strPopNumber, string strBC)
        {
            return GetNumberAsDisplayText(strNumber, strPopNumber, strBC, string.Empty);
        }

        public static string GetNumberAsDisplayText(string strNumber, string strPopNumber, string strBC, int? intType)
        {
            // The nullable type becomes its decimal string, so a type of 1 becomes "1" and matches
            // IsPostAccountType; null becomes empty and never matches.
            return GetNumberAsDisplayText(strNumber, strPopNumber, strBC, intType == null ? string.Empty : intType.ToString());
        }

        public static string GetNumberAsDisplayText(this string strNumber, string strPopNumber, string strBC, string strType)
        {
            // An empty main number returns empty even when an alternate number is present.
            if (string.IsNullOrEmpty(strNumber))
            {
                return string.Empty;
            }
            else if (PopNumberIsPostFinanceAccountNumber(strNumber, strPopNumber))
            {
                return ESRFunc.DisplayFormatPK(strPopNumber);
            }
            else if (NumberIsPostFinanceAccountNumber(strNumber, strBC, strType))
            {
                return ESRFunc.DisplayFormatPK(strNumber);
            }

            return IBANFunc.DisplayFormat(strNumber);
        }

        public static Dictionary<Guid, Account> GetAccountById(this AccountCollection accounts)
        {
            var result = new Dictionary<Guid, Account>();
            if (accounts != null && accounts.Any())
            {
                // When two accounts share an id, the later one overwrites the earlier entry. Each
                // AccountId must have a value for .Value to succeed.
                accounts.ToList().ForEach(a => result[a.AccountId.Value] = a);
            }
            return result;
        }

        private static bool PopNumberIsPostFinanceAccountNumber(string strNumber, string strPopNumber)
        {
            return IBANFunc.IsPostfinanceIBAN(strNumber) && !string.IsNullOrEmpty(strPopNumber) && !IBANFunc.IsSwissIBAN(strPopNumber);
        }

        private static bool NumberIsPostFinanceAccountNumber(string strNumber, string strBC, string strType)
        {
            // A BC of "9000" or a type of 1 selects the postal format, but only when the number
            // does not pass IBANFunc.IsSwissIBAN.
            return ((!string.IsNullOrEmpty(strBC) && strBC == "9000") || IsPostAccountType(strType)) && !IBANFunc.IsSwissIBAN(strNumber);
        }

        private static bool IsPostAccountType(string typeAsString)
        {
            if (!string.IsNullOrEmpty(typeAsString))
            {
                // The comparison is on strings, so "01" or " 1" does not match.
                return typeAsString == 1.ToString();
            }
            return false;
        }
    }
}
