/*
 * Splits the first value line of an MT940 field 25 into a clearing number and an account number at
 * the first "/". Lines after the first are ignored. Without a separator, the whole line becomes
 * the account number. The static GetValnerelClearingNo falls back to the clearing part of a Swiss
 * IBAN when no clearing number is given. It then strips leading zeros and looks the result up in
 * BankClearing.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.Structure
{
    public class SwiftMessageMt940Field25
    {
        /// <summary>
        /// Stays null when the first line has no "/" or is empty.
        /// </summary>
        public string clearingNumber;
        public string accountNumber;

        private const string SeparatorClearingAccountNumber = "/";

        private ParseErrors parseErrors;

        public SwiftMessageMt940Field25(
            SwiftMessageText swiftMessageFieldTag,
            List<SwiftMessageText> listFieldValueLines)
        {
            this.parseErrors = new ParseErrors();

            for (int i = 0; i < listFieldValueLines.Count; i++)
            {
                var fieldValueLine = listFieldValueLines[i];
                if (i == 0 && fieldValueLine.text != null && fieldValueLine.text.Length > 0)
                {
                    // Example: "08390/123456" gives clearingNumber "08390" and accountNumber
                    // "123456"; any later "/" stays in the account number.
                    var posOfSeparator = fieldValueLine.IndexOf(SeparatorClearingAccountNumber);
                    if (posOfSeparator >= 0)
                    {
                        this.clearingNumber = fieldValueLine.Substring(0, posOfSeparator).text;
                        this.accountNumber = fieldValueLine.Substring(posOfSeparator + SeparatorClearingAccountNumber.Length).text;
                    }
                    else
                    {
                        this.accountNumber = fieldValueLine.text;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the VALNEREL clearing number.
        /// </summary>
        /// <returns>VALNEREL clearing number.</returns>
        public string GetValnerelClearingNo()
        {
            return GetValnerelClearingNo(this.clearingNumber, this.accountNumber);
        }

        /// <summary>
        /// Returns the VALNEREL clearing number.
        /// </summary>
        /// <param name="clearingNumber"></param>
        /// <param name="accountNumber"></param>
        /// <returns></returns>
        public static string GetValnerelClearingNo(string clearingNumber, string accountNumber)
        {
            string valnerelClearingNo = null;
            // An explicit clearing number takes precedence; the account number is only examined as
            // an IBAN when the clearing number is null or empty.
            if (string.IsNullOrEmpty(clearingNumber) && !string.IsNullOrEmpty(accountNumber))
            {
                bool ignoreOtherCountry = true;
                // Only an IBAN classed as the Swiss five-character-clearing type yields a clearing
                // number; otherwise it stays empty and the method returns null.
                if (SELLAZA.CoreLib.IBANFunc.IsIBAN(accountNumber, ignoreOtherCountry) == SELLAZA.CoreLib.IBANType.IBANTYPE_5_Chars_Swiss)
                {
                    clearingNumber = SELLAZA.CoreLib.IBANFunc.ExtractClearing(accountNumber);
                }
            }
            if (!string.IsNullOrEmpty(clearingNumber))
            {
                // Leading zeros are removed before the lookup, e.g. "08390" becomes "8390"; a
                // value made only of zeros becomes empty and is still passed on.
                clearingNumber = clearingNumber.TrimStart(new char[] { '0' });
                valnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(clearingNumber, false);
            }

            return valnerelClearingNo;
        }

        public ParseErrors GetParseErrors()
        {
            return this.parseErrors;
        }
    }
}
