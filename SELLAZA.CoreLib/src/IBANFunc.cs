using System.Text.RegularExpressions;
using Sellaza.Welletro.Portable.FormatHandler;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// IBAN checks and formats. The check-digit rules are those of Sellaza.Welletro.Portable.FormatHandler.Account.
    /// </summary>
    public static class IBANFunc
    {
        private static readonly Regex IbanForm = new Regex("^[A-Z]{2}[0-9]{2}[A-Z0-9]{1,30}$");
        private static readonly Regex PostalForm = new Regex(@"^(\d{1,2}-\d{1,6}-\d|\d{9})$");

        /// <summary>
        /// Sorts an account number: no IBAN, Swiss postal account, invalid IBAN (not with skipControlCheckSum),
        /// IBAN of the wrong country (only with mustBeSwiss) or valid IBAN.
        /// </summary>
        public static IBANType IsIBAN(this string account, bool mustBeSwiss, bool skipControlCheckSum = false)
        {
            string iban = TransferFormat(account) ?? string.Empty;
            if (!IbanForm.IsMatch(iban))
                return PostalForm.IsMatch(iban) ? IBANType.SwissPK : IBANType.NoIBAN;
            if (!skipControlCheckSum && !Account.IsValidBankAccount(iban))
                return IBANType.InvalidIBAN;
            if (mustBeSwiss && !iban.StartsWith("CH") && !iban.StartsWith("LI"))
                return IBANType.InvalidCountryCode;
            return IBANType.IBAN;
        }

        public static IBANType IsIBAN(this string account)
        {
            return IsIBAN(account, false);
        }

        public static bool IsSwissIBAN(this string account)
        {
            return Account.IsSwissBankAccount(account);
        }

        public static bool IsSwissQRIBAN(this string account)
        {
            return Account.IsValidQrIban(account);
        }

        /// <summary>
        /// A Swiss IBAN of the WIR bank (clearing number 8391).
        /// </summary>
        public static bool IsSwissWirIBAN(this string account)
        {
            return IsSwissIBAN(account) && ExtractClearing(account) == "8391";
        }

        public static bool IsPostfinanceIBAN(this string account)
        {
            return Account.IsIBANSwissPostalAccount(account);
        }

        /// <summary>
        /// Without blanks, in upper case.
        /// </summary>
        public static string TransferFormat(this string account)
        {
            return Account.GetTechnicalFormatBankAccount(account);
        }

        /// <summary>
        /// An IBAN in groups of four ("CH93 0076 2011 6238 5295 7"); other text is returned as it is.
        /// </summary>
        public static string DisplayFormat(this string account)
        {
            if (account == null)
                return string.Empty;
            string iban = TransferFormat(account);
            return IbanForm.IsMatch(iban) ? Account.GetTechnicalFormatBankAccount(iban, true) : account;
        }

        /// <summary>
        /// The clearing number (IID without leading zeros) of a Swiss IBAN, else an empty string.
        /// Example: "CH14 0900 0000 8000 0002 2" gives "9000".
        /// </summary>
        public static string ExtractClearing(this string account)
        {
            IBANData data = Account.GetIBANData(account ?? string.Empty, false);
            if ((data.CountryCode != "CH" && data.CountryCode != "LI") || data.BCNumber.Length == 0)
                return string.Empty;
            string clearing = data.BCNumber.TrimStart('0');
            return clearing.Length == 0 ? "0" : clearing;
        }

        /// <summary>
        /// The account number part (12 characters after the IID) of a Swiss IBAN, else an empty string.
        /// </summary>
        public static string GetAccountNrFromSwissIBAN(this string account)
        {
            IBANData data = Account.GetIBANData(account ?? string.Empty, false);
            return data.CountryCode == "CH" || data.CountryCode == "LI" ? data.AccountNumber : string.Empty;
        }
    }
}
