/*
 * Static checks that take raw user text for payment fields (IBAN, reference numbers, address,
 * amount, free text, street line) and return true or false instead of throwing. Most of them trim
 * the input first, and the reference checks also remove inner spaces. The actual checksum and
 * format rules come from IBANFunc, ESRFunc, QrHelperClass and the address parsers.
 */
using System.Linq;

using ZalroRix.Shared.Core.StructuredAddress;

using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class ValidationRules
    {
        public static bool ValidateQRIban(string iban)
        {
            string teststr = iban?.Trim();

            if (!string.IsNullOrEmpty(teststr))
            {
                // A trimmed value passes if it is either a Swiss QR-IBAN or an ordinary Swiss
                // IBAN.
                if (IBANFunc.IsSwissQRIBAN(teststr) || IBANFunc.IsSwissIBAN(teststr))
                    return true;
            }

            return false;
        }

        public static bool ValidateQRReferenceNumber(string referenceNum)
        {
            string teststr = referenceNum?.Trim();
            // Removing every space lets grouped input, such as blocks of five digits, reach the
            // length check as one compact string.
            teststr = teststr?.Replace(" ", "");

            if (!string.IsNullOrEmpty(teststr) && (teststr.Length > 0))
            {
                // Only exactly 27 characters go on to the Modulo10 check; any other length fails
                // at once.
                if (teststr.Length == 27)
                {
                    bool b = ESRFunc.Modulo10(teststr);

                    return b;
                }
            }

            return false;
        }

        public static bool ValidateReferenceNumber(string referenceNum)
        {
            string teststr = referenceNum?.Trim();
            teststr = teststr?.Replace(" ", "");

            if (!string.IsNullOrEmpty(teststr) && (teststr.Length > 0))
            {
                // The compacted value must have 5 to 25 characters and start with "RF" in either
                // case; "rf12" fails because it has only 4 characters.
                if (teststr.Length <= 25)
                {
                    if (teststr.Length > 4)
                    {
                        if (teststr.Substring(0, 4).ToUpper().StartsWith("RF"))
                        {
                            bool b = QrHelperClass.IsCreditorReference(teststr);

                            return b;
                        }
                    }
                }
            }

            return false;
        }

        public static bool ValidateAddress(AddressBase address)
        {
            if (address != null)
            {
                // The address is normalized to unstructured lines and then parsed back, so all
                // three address kinds are checked the same way.
                UnstructuredAddress testaddress = address.ToUnstructuredAddress();

                // Fewer than two lines fails without any parsing.
                if (testaddress.LineCount() >= 2)
                {
                    StructuredAddress testAddrSa = StructuredAddressParser.Parse(testaddress, false);

                    if (string.IsNullOrEmpty(testAddrSa.Name))
                        return false;

                    if (string.IsNullOrEmpty(testAddrSa.PostCode))
                        return false;

                    if (string.IsNullOrEmpty(testAddrSa.TownName))
                        return false;

                    // Name, post code and town come from the parsed result, but the country code
                    // is checked on the unstructured form.
                    if (string.IsNullOrEmpty(testaddress.CountryCode))
                        return false;

                    return true;
                }
            }

            return false;
        }

        public static bool ValidateAdditionalInfo(string additionalInfo)
        {
            string teststr = additionalInfo?.Trim();

            // Returns true for any input, including null.
            return true;
        }

        public static bool ValidateAmount(string amount, bool qrInvoice = false)
        {
            string teststr = amount?.Trim();

            if (!string.IsNullOrEmpty(teststr))
            {
                double testamount = -1;

                // TryParse uses the current culture, so the accepted decimal separator depends on
                // the machine settings.
                bool b = double.TryParse(teststr, out testamount);

                if (b && testamount >= 0)
                {
                    // Zero is accepted only for QR invoices. For example, "0" gives true with
                    // qrInvoice set and false without it, and "-5" or "abc" always gives false.
                    if (!qrInvoice && testamount == 0)
                        return false;

                    return true;
                }
            }

            return false;
        }

        public static bool ValidateSpecialCharacters(string txt)
        {
            string teststr = txt?.Trim();

            // Null, empty or whitespace-only text counts as valid.
            if (!string.IsNullOrEmpty(teststr))
            {
                char[] specials = "%/\\;\"'".ToCharArray();  //define special chars

                if (teststr.IndexOfAny(specials) > -1)  //if there are any special chars in the string, exit
                    return false;
            }

            return true;
        }

        public static bool CheckIfStreetAndHouseNumberAreValid(string line)
        {
            string teststr = line?.Trim();

            if (!string.IsNullOrEmpty(teststr))
            {
                // Only the text from the last space onward is checked for a digit. "Main Street
                // 12" passes, while "12 Main Street" and a value with no space, such as
                // "Mainstreet12", fail.
                int i = teststr.LastIndexOf(' ');
                if (i > -1 && teststr.Substring(i).Any(x => char.IsDigit(x)))
                    return true;
            }
            return false;
        }
    }
}
