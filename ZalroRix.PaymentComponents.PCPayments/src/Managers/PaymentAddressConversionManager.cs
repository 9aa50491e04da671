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
    /// Does the same conversion as for beneficiaries, but on payment entities.
    /// </summary>
    internal class PaymentAddressConversionManager
    {
        /// <summary>
        /// Konvertiert die Addressen der angegebenen Zahlung in strukturierte Felder.
        /// </summary>
        /// <returns>TRUE = erfolgreich konvertiert
        /// False = Konvertierung noch nötig oder vom Benutzer abgelehnt</returns>
        public static bool Convert(params Guid[] paymentIds)
        {
            if (paymentIds == null || !paymentIds.Any()) 
            {
                return true; //nichts zu konvertieren
            }

            foreach (var paymentId in paymentIds)
            {
                if (!Convert(paymentId)) return false;
            }

            return true;
        }

        /// <summary>
        /// Konvertiert die Addressen der angegebenen Zahlung in strukturierte Felder.
        /// </summary>
        /// <returns>TRUE = erfolgreich konvertiert
        /// False = Konvertierung noch nötig oder vom Benutzer abgelehnt</returns>
        public static bool Convert(Guid paymentId)
        {
            Payment payment = null;
            return Convert(paymentId, ref payment);
        }

        /// <summary>
        /// Konvertiert die Addressen der angegebenen Zahlung in strukturierte Felder.
        /// </summary>
        /// <param name="paymentId"></param>
        /// <param name="outPayment"></param>
        /// <returns>TRUE = erfolgreich konvertiert
        /// False = Konvertierung noch nötig oder vom Benutzer abgelehnt</returns>
        public static bool Convert(Guid paymentId, ref Payment outPayment)
        {
            var payment = GetPayment(paymentId);
            if (payment == null)
            {
                return false;
            }

            //im out-Parameter ein Entity liefern, damit dieser in jedem Fall einen Wert hat, auch 
            //wenn kein Konvertierung durchgeführt wurde (und damit auch nicht gespeichert)
            outPayment = payment;            

            // With all four beneficiary lines blank there is nothing to convert, so this counts as
            // success.
            if (string.IsNullOrWhiteSpace(payment.BenAddr1) &&
                string.IsNullOrWhiteSpace(payment.BenAddr2) &&
                string.IsNullOrWhiteSpace(payment.BenAddr3) &&
                string.IsNullOrWhiteSpace(payment.BenAddr4))
            {
                return true;
            }

            if (payment.IsBeneficiaryAddressAlreadyStructured())
            {
                return true;
            }

            // The country hint falls back in this order: the Country field, then the IBAN, then
            // the currency.
            var countryCode = string.Empty;
            if (!string.IsNullOrEmpty(payment.Country) && payment.Country.Length == 2)
            {
                countryCode = payment.Country;
            }

            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(payment.BenAccount))
            {
                countryCode = IBANManager.ExtractCountryCodeFromIBAN(payment.BenAccount);
            }

            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(payment.Currency))
            {
                countryCode = CountryCodeManager.GetCountryCodeByCurrencyCode(payment.Currency);
            }

            //test, ob die Begünstigtenadresse (Adressfelder 1-4) und die Bankadresse (Adressfelder 5-6) 
            //ausgefüllt sind
            var beneficiaryAddressLines = payment.GetBeneficiaryAddressAsUnstructuredLines();
            var bankAddressLines = payment.GetBankAddressAsUnstructuredLines();
            // This throws if the payment has no PaymentType value.
            var paymentTypeEnum = (PaymentType)payment.PaymentType.Value;
            var requiredAddressType = paymentTypeEnum.GetRequiredAddressType();
            if (beneficiaryAddressLines.Any() && bankAddressLines.Any())
            {
                //Ausnahme bei inländischen Zahlungen, die BIC oder IID in den Feldern "BL_AD5"/"BL_AD6" haben.
                //Diese führen dazu, dass  die Bankadresse im Dialogs anstatt der Begünstigtenadresse ausgefüllt wird.
                if (bankAddressLines.Any(r => !string.IsNullOrWhiteSpace(r)
                                                && !Regex.IsMatch(r, "^[A-Z]{2}$")))
                {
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

                            payment.SetBeneficiaryAddress(beneficiaryAddress);
                            payment.SetBankAddress(bankAddress);
                            payment.Save();
                            return true;
                        }
                    }

                    // Cancelling the combined dialog returns false and does not offer the
                    // single-address dialog.
                    return false;
                }
            }

            // Unlike the beneficiary version, this dialog opens even when there are no beneficiary
            // lines.
            using (var dlg = new DlgStructuredAddressConverter(requiredAddressType, beneficiaryAddressLines, countryCode))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    AddressBase addresss = requiredAddressType == AddressType.International
                                        ? dlg.InternationalAddress
                                        : dlg.StructureAddress;

                    payment.SetBeneficiaryAddress(addresss);
                    payment.Save();
                    return true;
                }
            }

            return false;
        }

        private static Payment GetPayment(Guid paymentId)
        {
            return Payment.Get(paymentId);
        }

    }
}
