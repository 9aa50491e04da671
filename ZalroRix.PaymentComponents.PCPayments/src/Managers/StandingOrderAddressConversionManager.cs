/*
 * Converts a standing order's free-text beneficiary address lines, and bank address lines when it
 * has both, into structured or international address objects by asking the user in a modal dialog,
 * then saves the order. The batch overload passes each id in turn to the single-id overload and
 * stops at the first one that returns false. The single-id overload counts an order with no
 * beneficiary lines, or with an already structured address, as a success without showing a dialog.
 * It also works out a country code to prefill the dialog. A missing order or a cancelled dialog
 * returns false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    public class StandingOrderAddressConversionManager
    {
        /// <summary>
        /// A null or empty array returns true. Ids after the first failure are not processed, and
        /// orders saved before that failure stay saved.
        /// </summary>
        public static bool Convert(params Guid[] standingOrderIds)
        {
            if (standingOrderIds == null || !standingOrderIds.Any())
            {
                return true;
            }

            foreach (var standingOrderId in standingOrderIds)
            {
                if (!Convert(standingOrderId))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool Convert(Guid standingOrderId)
        {
            var standingOrder = GetStandingOrder(standingOrderId);

            if (standingOrder == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(standingOrder.BenAddr1) &&
                string.IsNullOrWhiteSpace(standingOrder.BenAddr2) &&
                string.IsNullOrWhiteSpace(standingOrder.BenAddr3) &&
                string.IsNullOrWhiteSpace(standingOrder.BenAddr4))
            {
                // Standing order has no beneficiary address
                return true;
            }

            // Because an already structured address counts as a success, running the conversion
            // again on a converted order opens no dialog.
            if (standingOrder.IsBeneficiaryAddressAlreadyStructured())
            {
                return true;
            }

            // The country code comes from the first source that gives one: a two-letter Country
            // value, then the country taken from the IBAN in BenAccount, then the country for the
            // currency. For example, a Country of "DEU" has length 3, so the IBAN is tried next.
            // If every source fails, the dialog gets an empty string.
            string countryCode = string.Empty;
            if (!string.IsNullOrEmpty(standingOrder.Country) && standingOrder.Country.Length == 2)
            {
                countryCode = standingOrder.Country;
            }

            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrWhiteSpace(standingOrder.BenAccount))
            {
                countryCode = IBANManager.ExtractCountryCodeFromIBAN(standingOrder.BenAccount);
            }

            if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(standingOrder.Currency))
            {
                countryCode = CountryCodeManager.GetCountryCodeByCurrencyCode(standingOrder.Currency);
            }

            var paymentType = (PaymentType) standingOrder.StandingOrderType.Value;

            var beneficiaryAddress = standingOrder.GetBeneficiaryAddressAsUnstructuredLines();
            var bankAddress = standingOrder.GetBankAddressAsUnstructuredLines();
            // Only InternationalAddress selects the dialogs' international properties below; every
            // other address type uses the structured ones.
            var addressType = paymentType.GetRequiredAddressType();

            // The two-address dialog is used only when both beneficiary and bank lines exist.
            // Otherwise only the beneficiary address is converted, and the stored bank address is
            // left unchanged.
            if (beneficiaryAddress.Any() && bankAddress.Any())
            {
                using (var dlg = new DlgStructuredAddressesConverter(addressType, beneficiaryAddress, bankAddress, countryCode))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        AddressBase benAddress = addressType != AddressType.InternationalAddress
                            ? dlg.StructuredBeneficiaryAddress
                            : dlg.InternationalBeneficiaryAddress;

                        AddressBase bankAddr = addressType != AddressType.InternationalAddress
                            ? dlg.StructuredBankAddress
                            : dlg.InternationalBankAddress;

                        standingOrder.SetBeneficiaryAddress(benAddress);
                        standingOrder.SetBankAddress(bankAddr);
                        // Save runs only after OK, so closing the dialog any other way leaves the
                        // stored order unchanged.
                        standingOrder.Save();
                        return true;
                    }
                }
            }
            else
            {
                using (var dlg = new DlgStructuredAddressConverter(addressType, beneficiaryAddress, countryCode))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        AddressBase benAddress = addressType != AddressType.InternationalAddress
                            ? dlg.StructureAddress
                            : dlg.InternationalAddress;

                        standingOrder.SetBeneficiaryAddress(benAddress);
                        standingOrder.Save();
                        return true;
                    }
                }
            }

            // Reached when either dialog returns anything other than OK.
            return false;
        }

        private static StandingOrder GetStandingOrder(Guid standingOrderId)
        {
            return StandingOrder.Get(standingOrderId);
        }
    }
}
