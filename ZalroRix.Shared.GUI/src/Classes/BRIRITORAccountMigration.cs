/*
 * Records, per account, the day after its most recent payment transaction in an INI file, and
 * recognises the account numbers used as keys. UpdateValnerelBriritorPhoenixIni reads the last
 * transaction date and has FormatBRIRITORKonto normalise the account in place. It writes the
 * "LastDay" entry only when that would move the stored date forward. FormatBRIRITORKonto accepts
 * two 9-character shapes: an 8+1 form and a 6+3 form. The 6+3 form must pass CheckBRIRITORKontoPZ,
 * which compares the ninth character with the letter CalcBRIRITORKontoPZ derives from the first
 * eight through a weighted sum modulo 23.
 */
using System;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.GUI.Classes
{
    public class BRIRITORAccountMigration
    {
        /// <summary>
        /// File name only; UpdateValnerelBriritorPhoenixIni joins it to
        /// UserContext.Instance.ValnerelProgramPath to get the full path.
        /// </summary>
        public const string BriritorPhoenixIni = "BriritorPhoenix.ini";

        /// <summary>
        /// Does nothing when the account has no transaction date or FormatBRIRITORKonto rejects the
        /// account, so unrecognised accounts never get a section.
        /// </summary>
        public static void UpdateValnerelBriritorPhoenixIni(Guid accountId, string bc, string account)
        {
            DateTime? lastTransferDate = AccountTransaction.
                GetLastTransactionDate(KindOfDB.PaymentDatabase, accountId);
            // A null date means no payment transaction exists for the account, and the method
            // returns without touching the file.
            if (lastTransferDate != null)
            {
                // The stored value is one day past the last transaction, not the transaction day
                // itself.
                lastTransferDate = lastTransferDate.Value.AddDays(1);
                // account is passed by ref, so from here on it holds the normalised form used in
                // the section key.
                if (FormatBRIRITORKonto(ref account))
                {
                    string path = Path.Combine(UserContext.Instance.ValnerelProgramPath, BriritorPhoenixIni);
                    // The section key drops leading zeros from the clearing number and uses the
                    // account as formatted by FormatBRIRITORKonto, e.g. "B230_K12345678.9".
                    string section = "B" + bc.TrimStart('0') + "_K" + account;
                    // An absent key comes back as the empty default, which the next test treats as
                    // "write it".
                    string oldValue = Win32Functions.GetKeyValue(section, "LastDay", string.Empty, path);
                    // Fixed-width yyyyMMdd strings sort in the same order as the dates, so the
                    // ordinal-looking comparison only lets the entry move forward and never
                    // replaces a later stored day with an earlier one.
                    if (string.IsNullOrEmpty(oldValue) || String.Compare(oldValue, lastTransferDate.Value.ToString("yyyyMMdd")) < 0)
                    {
                        Win32Functions.WriteValue(section, "LastDay", lastTransferDate.Value.
                            ToString("yyyyMMdd"), path);
                    }
                }
            }
        }

        /// <summary>
        /// Normalizes a BRIRITOR account number in place; returns false and leaves it unchanged unless
        /// it reduces to 9 characters.
        /// </summary>
        public static bool FormatBRIRITORKonto(ref string accountNr)
        {
            // Check whether the account number is a PZ Konto
            string strKonto = accountNr;

            // A recognised SWIFT-type IBAN is reduced to its embedded account number before the
            // 9-character checks below.
            if (IBANFunc.IsIBAN(strKonto, true) == IBANType.ibanSWIFT)
            {
                strKonto = IBANFunc.TransferFormat(strKonto);
                // Keeps the 9 characters starting at index 12 of the transfer-format string.
                strKonto = strKonto.Substring(12, 9);
            }

            // strKonto keeps the separators because the P-Konto test below inspects them;
            // strKonto2 is the separator-free copy that is measured and formatted.
            string strKonto2 = strKonto;

            strKonto2 = strKonto2.Replace("-", "");
            strKonto2 = strKonto2.Replace(",", "");
            strKonto2 = strKonto2.Replace(".", "");

            // Wenn gültige Kontonummer durch 9 Ziffern angegeben wird, dann hat der Benutzer
            // kein "-" angegeben, sondern diesen durch 0 ersetzt. Dies bedeutet wir haben
            // eine P-Konto vor uns.

            // Check if Konto could be a PKonto
            if (strKonto2.Length == 9)
            {
                // Check if we could have a PKonto
                if (Utility.IsNumericString(strKonto2) || strKonto.IndexOf('-') > -1 || strKonto.IndexOf(',') > -1 ||
                    strKonto[0] > '9' || strKonto[1] > '9')
                {
                    // This branch is taken when the stripped 9 characters are all digits, the
                    // input contained '-' or ',', or one of the first two characters sorts above
                    // '9'. The last seven characters must then be digits. For example,
                    // "12-345678-9" strips to "123456789" and becomes "12345678.9".
                    if (Utility.IsNumericString(strKonto2.Substring(2, 7)))
                    {
                        // mind. the last 7 chars are numeric -> P-Konto found
                        accountNr = String.Format("{0}.{1}", strKonto2.Substring(0, 8), strKonto2.Substring(8, 1));
                        return true;
                    }
                }
                else
                {
                    // Check if we have a PZ Konto
                    if (CheckBRIRITORKontoPZ(strKonto2))
                    {
                        // Reached only for 9 characters that are not all digits, have no '-' or
                        // ',', and start with two characters no greater than '9'. A passing value
                        // is split 6+3, e.g. "123456ABC" becomes "123456.ABC".
                        accountNr = String.Format("{0}.{1}", strKonto2.Substring(0, 6), strKonto2.Substring(6, 3));
                        return true;
                    }
                }
            }

            // Other lengths, failed digit tests or a wrong check letter leave accountNr as passed
            // in.
            return false;
        }

        /// <summary>
        /// Returns true only when the trimmed, upper-cased input has exactly 9 characters and its
        /// ninth character equals the letter CalcBRIRITORKontoPZ derives from it.
        /// </summary>
        public static bool CheckBRIRITORKontoPZ(string strKonto)
        {
            strKonto = strKonto.TrimStart();
            strKonto = strKonto.TrimEnd();
            // Upper-casing lets lower-case letters match the upper-case entries in the
            // calculation's tables.
            strKonto = strKonto.ToUpper();

            if (strKonto.Length != 9)
                return false;

            string strKontoPZ = CalcBRIRITORKontoPZ(strKonto);
            // The Length test covers the empty string CalcBRIRITORKontoPZ returns for rejected
            // input, so indexing [0] can't fail.
            return strKontoPZ.Length > 0 && strKonto[8] == strKontoPZ[0];
        }

        /// <summary>
        /// Derives a one-letter check character from the first eight characters and ignores the
        /// ninth. For "123456789": 1·3+2·4+3·5+4·6+5·7+6·8 = 133, '7' at index 6 adds 8 (141), '8'
        /// at index 7 adds 8·2 (157), and 157 % 23 = 19 gives "K". Returns the empty string for
        /// input that isn't 9 characters or doesn't start with six digits.
        /// </summary>
        public static string CalcBRIRITORKontoPZ(string strKonto)
        {
            strKonto = strKonto.TrimStart();
            strKonto = strKonto.TrimEnd();
            strKonto = strKonto.ToUpper();

            if (strKonto.Length != 9)
                return string.Empty;

            // The six leading characters are parsed one by one with int.Parse below, which relies
            // on this digit check.
            if (!Utility.IsNumericString(strKonto.Substring(0, 6)))
                return string.Empty;

            int intModulus;
            int intModulus2 = 0;
            int intWertPos7;
            int intWertPos8;
            char strKontoPZ = ' ';

            // Errechne PZ
            intModulus = 0;
            intModulus2 = 0;
            intModulus = 0;
            strKontoPZ = ' ';

            // The first six digits are weighted 3, 4, 5, 6, 7 and 8 in order.
            intModulus = intModulus + int.Parse(strKonto.Substring(0, 1)) * 3;
            intModulus = intModulus + int.Parse(strKonto.Substring(1, 1)) * 4;
            intModulus = intModulus + int.Parse(strKonto.Substring(2, 1)) * 5;
            intModulus = intModulus + int.Parse(strKonto.Substring(3, 1)) * 6;
            intModulus = intModulus + int.Parse(strKonto.Substring(4, 1)) * 7;
            intModulus = intModulus + int.Parse(strKonto.Substring(5, 1)) * 8;
            // Index 6 may be a digit or a letter A–M and is looked up in this table instead of
            // being weighted; any other character adds 0.
            switch (strKonto[6])
            {
                case '0':
                    intWertPos7 = 1;
                    break;
                case '1':
                    intWertPos7 = 5;
                    break;
                case '2':
                    intWertPos7 = 6;
                    break;
                case '3':
                    intWertPos7 = 10;
                    break;
                case '4':
                    intWertPos7 = 19;
                    break;
                case '5':
                    intWertPos7 = 21;
                    break;
                case '6':
                    intWertPos7 = 7;
                    break;
                case '7':
                    intWertPos7 = 8;
                    break;
                case '8':
                    intWertPos7 = 17;
                    break;
                case '9':
                    intWertPos7 = 9;
                    break;
                case 'A':
                    intWertPos7 = 4;
                    break;
                case 'B':
                    intWertPos7 = 3;
                    break;
                case 'C':
                    intWertPos7 = 9;
                    break;
                case 'D':
                    intWertPos7 = 21;
                    break;
                case 'E':
                    intWertPos7 = 11;
                    break;
                case 'F':
                    intWertPos7 = 14;
                    break;
                case 'G':
                    intWertPos7 = 6;
                    break;
                case 'H':
                    intWertPos7 = 18;
                    break;
                case 'I':
                    intWertPos7 = 20;
                    break;
                case 'J':
                    intWertPos7 = 2;
                    break;
                case 'K':
                    intWertPos7 = 6;
                    break;
                case 'L':
                    intWertPos7 = 2;
                    break;
                case 'M':
                    intWertPos7 = 22;
                    break;
                default:
                    intWertPos7 = 0;
                    break;
            }

            intModulus = intModulus + intWertPos7;

            // Index 7 accepts digits and A–Z through a second table; characters not listed count
            // as 0.
            switch (strKonto[7])
            {
                case '0':
                    intWertPos8 = 0;
                    break;
                case '1':
                    intWertPos8 = 1;
                    break;
                case '2':
                    intWertPos8 = 2;
                    break;
                case '3':
                    intWertPos8 = 3;
                    break;
                case '4':
                    intWertPos8 = 4;
                    break;
                case '5':
                    intWertPos8 = 5;
                    break;
                case '6':
                    intWertPos8 = 6;
                    break;
                case '7':
                    intWertPos8 = 7;
                    break;
                case '8':
                    intWertPos8 = 8;
                    break;
                case '9':
                    intWertPos8 = 9;
                    break;
                case 'A':
                    intWertPos8 = 6;
                    break;
                case 'B':
                    intWertPos8 = 7;
                    break;
                case 'C':
                    intWertPos8 = 8;
                    break;
                case 'D':
                    intWertPos8 = 9;
                    break;
                case 'E':
                    intWertPos8 = 10;
                    break;
                case 'F':
                    intWertPos8 = 11;
                    break;
                case 'G':
                    intWertPos8 = 12;
                    break;
                case 'H':
                    intWertPos8 = 13;
                    break;
                case 'I':
                    intWertPos8 = 14;
                    break;
                case 'J':
                    intWertPos8 = 15;
                    break;
                case 'K':
                    intWertPos8 = 0;
                    break;
                case 'L':
                    intWertPos8 = 1;
                    break;
                case 'M':
                    intWertPos8 = 2;
                    break;
                case 'N':
                    intWertPos8 = 3;
                    break;
                case 'O':
                    intWertPos8 = 4;
                    break;
                case 'P':
                    intWertPos8 = 5;
                    break;
                case 'Q':
                    intWertPos8 = 6;
                    break;
                case 'R':
                    intWertPos8 = 7;
                    break;
                case 'S':
                    intWertPos8 = 8;
                    break;
                case 'T':
                    intWertPos8 = 9;
                    break;
                case 'U':
                    intWertPos8 = 10;
                    break;
                case 'V':
                    intWertPos8 = 11;
                    break;
                case 'W':
                    intWertPos8 = 12;
                    break;
                case 'X':
                    intWertPos8 = 13;
                    break;
                case 'Y':
                    intWertPos8 = 14;
                    break;
                case 'Z':
                    intWertPos8 = 15;
                    break;
                default:
                    intWertPos8 = 0;
                    break;
            }

            // The index-7 value counts twice, so 'Z' (15) adds 30.
            intModulus = intModulus + intWertPos8 * 2;


            // The sum is never negative, so the remainder lies in 0..22 and selects one of the 23
            // letters below.
            intModulus2 = intModulus % 23;

            switch (intModulus2)
            {
                case 0:
                    strKontoPZ = 'U';
                    break;
                case 1:
                    strKontoPZ = 'B';
                    break;
                case 2:
                    strKontoPZ = 'A';
                    break;
                case 3:
                    strKontoPZ = 'E';
                    break;
                case 4:
                    strKontoPZ = 'V';
                    break;
                case 5:
                    strKontoPZ = 'M';
                    break;
                case 6:
                    strKontoPZ = 'N';
                    break;
                case 7:
                    strKontoPZ = 'C';
                    break;
                case 8:
                    strKontoPZ = 'X';
                    break;
                case 9:
                    strKontoPZ = 'L';
                    break;
                case 10:
                    strKontoPZ = 'D';
                    break;
                case 11:
                    strKontoPZ = 'R';
                    break;
                case 12:
                    strKontoPZ = 'F';
                    break;
                case 13:
                    strKontoPZ = 'H';
                    break;
                case 14:
                    strKontoPZ = 'T';
                    break;
                case 15:
                    strKontoPZ = 'G';
                    break;
                case 16:
                    strKontoPZ = 'Z';
                    break;
                case 17:
                    strKontoPZ = 'P';
                    break;
                case 18:
                    strKontoPZ = 'W';
                    break;
                case 19:
                    strKontoPZ = 'K';
                    break;
                case 20:
                    strKontoPZ = 'Q';
                    break;
                case 21:
                    strKontoPZ = 'J';
                    break;
                case 22:
                    strKontoPZ = 'Y';
                    break;
                default:
                    strKontoPZ = ' ';
                    break;
            }

            // Returned as a one-character string so CheckBRIRITORKontoPZ can compare it with the
            // ninth input character.
            return strKontoPZ.ToString();
        }
    }
}
