/*
 * Converts an account number to an IBAN and reports the outcome as an IBANToolResponse value. One
 * overload passes the number straight to IBANToolInterface.ConvertAccount. The other first
 * classifies the input with IBANFunc.IsIBAN and asks the user through DlgIBANWarning only when the
 * input is not already an IBAN.
 */
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;
using DocHandlerInterface;

namespace ZalroRix.Shared.GUI.Classes
{
    public class IBANToolDialogInterface
    {
        /// <summary>
        /// iban starts as the account number and is overwritten only by ConvertAccount; any
        /// exception from the conversion becomes IbanConv_NotConverted.
        /// </summary>
        public static IBANToolInterface.IBANToolResponse IBAN_Convert(string accountNumber, string bcNumber,
            out string iban)
        {
            iban = accountNumber;
            try
            {
                return IBANToolInterface.ConvertAccount(ref iban, bcNumber);
            }
            catch
            {
                return IBANToolInterface.IBANToolResponse.IbanConv_NotConverted;
            }
        }

        public static IBANToolInterface.IBANToolResponse IBAN_Convert(string strKonto, string bc, out string strIBAN,
            bool bMustBeSwiss)
        {
            // convert account to IBAN and return value, if interface has been canceled, we abort this procedure.
            strIBAN = strKonto;
            // Error, Swiss and different-type IBANs are answered right away without any dialog,
            // with strIBAN still equal to the input.
            IBANType ibanType = IBANFunc.IsIBAN(strKonto, bMustBeSwiss);
            if (ibanType == IBANType.ibanError)
                return IBANToolInterface.IBANToolResponse.IbanConv_NotConverted;
            if (ibanType == IBANType.ibanSwiss)
                return IBANToolInterface.IBANToolResponse.IbanConv_FormatOk;
            if (ibanType == IBANType.ibanDifferentType)
                return IBANToolInterface.IBANToolResponse.IbanConv_NotSwiss;

            using (var ibanWarning = new DlgIBANWarning(strKonto, bc))
            {
                // If the dialog's tool reports it can't be used, the dialog is never shown and the
                // result is NotConverted.
                if (!ibanWarning.ToolIsValid(out string message, out bool allowAnyway))
                {
                    return IBANToolInterface.IBANToolResponse.IbanConv_NotConverted;
                }

                if (ibanWarning.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // OK with an empty or null IBAN counts as NotConverted, and strIBAN keeps the
                    // original number.
                    if (ibanWarning.IBAN != null && ibanWarning.IBAN.Length > 0)
                    {
                        strIBAN = ibanWarning.IBAN;
                        return IBANToolInterface.IBANToolResponse.IbanConv_Converted;
                    }

                    strIBAN = strKonto;
                    return IBANToolInterface.IBANToolResponse.IbanConv_NotConverted;
                }
            }

            // Any dialog result other than OK is reported as Canceled.
            return IBANToolInterface.IBANToolResponse.IbanConv_Canceled;
        }
    }
}
