using System;
using System.Linq;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    /// <summary>
    /// ability to process a list of payment items for converts
    /// </summary>
    public class PaymentListItemAddressConversionManager
    {
        /// <summary>
        /// Call the address Conversion for multiple payment list items
        /// </summary>
        /// <param name="paymentListItemIds">Payment list item id's</param>
        /// <returns>
        /// Indicates whether this operation could be completed.
        /// </returns>
        public static bool Convert(params Guid[] paymentListItemIds)
        {
            // A null or empty id list counts as success, so callers go on as if every item were
            // converted.
            if ((paymentListItemIds == null) || (!paymentListItemIds.Any()))
            {
                return true;
            }

            // start converting all the payments
            foreach (var paymentListItemId in paymentListItemIds)
            {
                // Stops at the first item that fails or that the user cancels; items before it are
                // already saved and later ones stay untouched.
                if (!Convert(paymentListItemId))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Call the address Conversion for a single payment list item
        /// </summary>
        /// <param name="paymentListItemId">Payment list item id</param>
        /// <returns>
        /// Indicates whether this operation could be completed.
        /// </returns>
        public static bool Convert(Guid paymentListItemId)
        {
            var paymentListItem = GetPaymentListItem(paymentListItemId);

            if (paymentListItem == null)
            {
                return false;
            }

            // Only the four beneficiary lines are checked here; bank address lines alone never
            // open a dialog.
            if (string.IsNullOrWhiteSpace(paymentListItem.BenAddr1) &&
                string.IsNullOrWhiteSpace(paymentListItem.BenAddr2) &&
                string.IsNullOrWhiteSpace(paymentListItem.BenAddr3) &&
                string.IsNullOrWhiteSpace(paymentListItem.BenAddr4))
            {
                // no need to try to convert since the unstructured lines are empty; nothing to do
                return true;
            }

            if (paymentListItem.IsBeneficiaryAddressAlreadyStructured())
            {
                // no need to try to convert since it's already structured.
                // since this used the addresses we know we are all good.
                return true;
            }

            // use the stored country when it is a two-letter country code.
            var countryCode = string.Empty;
            // The stored country is used only when it has exactly two characters; any other length
            // falls through to the IBAN and currency lookups.
            if (!string.IsNullOrEmpty(paymentListItem.Country) && paymentListItem.Country.Length == 2)
            {
                countryCode = paymentListItem.Country;
            }

            // retrieve the country code from the beneficiary iban code.
            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrWhiteSpace(paymentListItem.BenAccount))
            {
                countryCode = IBANManager.ExtractCountryCodeFromIBAN(paymentListItem.BenAccount);
            }

            // we're unable to extract the country from the IBAN so we'll have to use the currency
            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(paymentListItem.Currency))
            {
                // Currency is the last resort, so the country stays empty only when all three
                // sources yield nothing.
                countryCode = CountryCodeManager.GetCountryCodeByCurrencyCode(paymentListItem.Currency);
            }

            // Throws if PaymentType is null, because Value is read without a check.
            var paymentType = paymentListItem.PaymentType.Value;
            var beneficiaryAddressLines = paymentListItem.GetBeneficiaryAddressAsUnstructuredLines();
            var bankAddressLines = paymentListItem.GetBankAddressAsUnstructuredLines();
            var requiredAddressType = ((PaymentType)paymentType).GetRequiredAddressType();
            // Both the beneficiary and bank dialogs are needed only when both sets of lines exist;
            // otherwise only the beneficiary address is converted and the bank address stays as it
            // is.
            if (beneficiaryAddressLines.Any() && bankAddressLines.Any())
            {
                using (var dlg = new DlgStructuredAddressesConverter(requiredAddressType, beneficiaryAddressLines,
                    bankAddressLines,
                    countryCode))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The required address type picks which of the dialog's two results is
                        // written back, so the saved form always matches what the payment type
                        // demands.
                        var beneficiaryAddress = (requiredAddressType == AddressType.STRUCTURED) ?
                            (AddressBase)dlg.StructuredBeneficiaryAddress :
                            (AddressBase)dlg.InternationalBeneficiaryAddress;
                        var bankAddress = (requiredAddressType == AddressType.STRUCTURED)
                            ? (AddressBase)dlg.StructuredBankAddress
                            : (AddressBase)dlg.InternationalBankAddress;
                        paymentListItem.SetBeneficiaryAddress(beneficiaryAddress);
                        paymentListItem.SetBankAddress(bankAddress);
                        paymentListItem.Save();
                        return true;
                    }
                }
            }
            else
            {
                using (var dlg = new DlgStructuredAddressConverter(requiredAddressType, beneficiaryAddressLines,
                    countryCode))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        var beneficiaryAddress = (requiredAddressType == AddressType.STRUCTURED) ?
                            (AddressBase)dlg.StructureAddress :
                            (AddressBase)dlg.InternationalAddress;
                        paymentListItem.SetBeneficiaryAddress(beneficiaryAddress);
                        paymentListItem.Save();
                        return true;
                    }
                }
            }

            // A cancelled dialog ends here as failure, and nothing is saved.
            return false;
        }

        /// <summary>
        /// retrieves the payment list item data from Guid
        /// </summary>
        /// <param name="paymentListItemId">list item id from the database</param>
        /// <returns>the payment data</returns>
        private static PaymentListItem GetPaymentListItem(Guid paymentListItemId)
        {
            // A null result makes Convert report failure.
            return PaymentListItem.GetItemFromId(paymentListItemId);
        }
    }
}
