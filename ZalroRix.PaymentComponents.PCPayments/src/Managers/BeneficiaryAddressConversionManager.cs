using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    /// <summary>
    /// Turns a beneficiary's free-text address lines into structured fields through a dialog and
    /// saves the entity only when the user confirms.
    /// </summary>
    public class BeneficiaryAddressConversionManager
    {
        /// <summary>
        /// Konvertiert die Addressen des angegebenen Begünstigten (Status 7) in strukturierte Felder.
        /// </summary>
        /// <returns>TRUE = erfolgreich konvertiert
        /// False = Konvertierung noch nötig oder vom Benutzer abgelehnt</returns>
        public static bool Convert(Guid beneficiaryId)
        {
            Beneficiary benef = null;
            return Convert(beneficiaryId, ref benef);
        }

        /// <summary>
        /// Konvertiert die Addressen des angegebenen Begünstigten (Status 7) in strukturierte Felder.
        /// </summary>
        /// <param name="beneficiaryId"></param>
        /// <param name="outBeneficiary"></param>
        /// <returns>TRUE = erfolgreich konvertiert
        /// False = Konvertierung noch nötig oder vom Benutzer abgelehnt</returns>
        public static bool Convert(Guid beneficiaryId, ref Beneficiary outBeneficiary)
        {
            var beneficiary = GetBeneficiary(beneficiaryId);
            if (beneficiary == null)
            {
                return false;
            }

            //im out-Parameter ein Entity liefern, damit dieser in jedem Fall einen Wert hat, auch 
            //wenn kein Konvertierung durchgeführt wurde (und damit auch nicht gespeichert)
            outBeneficiary = beneficiary;

            // With all four beneficiary lines blank there is nothing to convert, so this counts as
            // success and the dialog is never shown.
            if (string.IsNullOrWhiteSpace(beneficiary.BenAddr1) &&
                string.IsNullOrWhiteSpace(beneficiary.BenAddr2) &&
                string.IsNullOrWhiteSpace(beneficiary.BenAddr3) &&
                string.IsNullOrWhiteSpace(beneficiary.BenAddr4))             
            {
                return true;
            }

            if (beneficiary.IsBeneficiaryAddressAlreadyStructured())
            {
                return true;
            }

            // The dialog gets a country hint taken from the first source that yields one: a
            // two-letter Country field, then the IBAN prefix, then the currency. It stays empty if
            // all three fail.
            var countryCode = string.Empty;
            if (!string.IsNullOrEmpty(beneficiary.Country) && beneficiary.Country.Length == 2)
            {
                countryCode = beneficiary.Country;
            }

            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(beneficiary.BenAccount))
            {
                countryCode = IBANManager.ExtractCountryCodeFromIBAN(beneficiary.BenAccount);
            }

            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(beneficiary.Currency))
            {
                countryCode = CountryCodeManager.GetCountryCodeByCurrencyCode(beneficiary.Currency);
            }

            // This reads PaymentType.Value directly, so it throws if the beneficiary has no
            // payment type stored.
            var paymentTypeEnum = (PaymentType)beneficiary.PaymentType.Value;

            //test, ob die Begünstigtenadresse (Adressfelder 1-4) und die Bankadresse (Adressfelder 5-6) 
            //ausgefüllt sind
            var beneficiaryAddressLines = beneficiary.GetBeneficiaryAddressAsUnstructuredLines();
            var bankAddressLines = beneficiary.GetBankAddressAsUnstructuredLines();
            if (beneficiaryAddressLines.Any() && bankAddressLines.Any())
            {
                //Ausnahme bei inländischen Zahlungen, die BIC oder IID in den Feldern "BL_AD5"/"BL_AD6" haben.
                //Diese führen dazu, dass  die Bankadresse im Dialogs anstatt der Begünstigtenadresse ausgefüllt wird.
                if (bankAddressLines.Any(r => !string.IsNullOrWhiteSpace(r)
                                                && !Regex.IsMatch(r, "^[A-Z]{2}$")))
                {
                    var requiredAddressType = paymentTypeEnum.GetRequiredAddressType();
                    using (var dlg = new DlgStructuredAddressesConverter(
                        requiredAddressType, beneficiaryAddressLines, bankAddressLines, countryCode))
                    {
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            AddressBase beneficiaryAddress = requiredAddressType == AddressType.International 
                                                        ? dlg.InternationalBeneficiaryAddress
                                                        : dlg.StructuredBeneficiaryAddress;

                            AddressBase bankAddress = requiredAddressType == AddressType.International
                                                 ? dlg.InternationalBankAddress
                                                 : dlg.StructuredBankAddress;

                            beneficiary.SetBeneficiaryAddress(beneficiaryAddress);
                            beneficiary.SetBankAddress(bankAddress);
                            beneficiary.Save();
                            return true;
                        }
                    }

                    // Cancelling the combined dialog returns false here and does not fall back to
                    // the single-address dialog.
                    return false;
                }
            }

            // This is reached when there is no bank address or every bank line is blank or a
            // two-letter code. If the beneficiary lines are empty too, the result is false.
            if (beneficiaryAddressLines.Any())
            {                
                var requiredAddressType = paymentTypeEnum.GetRequiredAddressType();
                using (var dlg = new DlgStructuredAddressConverter(requiredAddressType, beneficiaryAddressLines, countryCode))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {                        
                        AddressBase addresss = requiredAddressType == AddressType.International
                                            ? dlg.InternationalAddress
                                            : dlg.StructureAddress;

                        beneficiary.SetBeneficiaryAddress(addresss);
                        beneficiary.Save();
                        return true;
                    }
                }
            }            

            return false;
        }

        private static Beneficiary GetBeneficiary(Guid beneficiaryId)
        {
            return Beneficiary.GetEntity(beneficiaryId);
        }
    }
}
