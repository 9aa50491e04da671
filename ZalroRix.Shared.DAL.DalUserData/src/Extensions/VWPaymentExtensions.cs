/*
 * Sorts payment lists by a column name and direction. Address, beneficiary account and number are
 * sorted by their formatted display strings, so the order follows the shown text. Null values are
 * given substitutes: empty strings for text, 0 for amounts, and extreme values that place null due
 * dates and null booking ids last in both directions. An exception during sorting returns the
 * input list unsorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.ProtocolFiles;
using ZalroRix.Shared.Core.StructuredAddress;
using System.Windows.Forms;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.DAL.DalUserData.Extensions
{
    public static class VWPaymentExtensions
    {
        public static List<VWPayment> TrySort(this List<VWPayment> list, string sortBy, SortOrder sortOrder)
        {
            // Null or empty input returns a new empty list, not the input instance.
            if (list == null || !list.Any())
            {
                return new List<VWPayment>();
            }

            // With no column name or a SortOrder of None, the same list instance is returned
            // unsorted.
            if (string.IsNullOrEmpty(sortBy) || sortOrder == SortOrder.None)
            {
                return list;
            }

            try
            {
                switch (sortBy)
                {
                    case "BenAddr1":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.GetFormatedBenAddress()).ToList() : list.OrderBy(p => p.GetFormatedBenAddress()).ToList();
                    case "DueDate":
                        // Null due dates map to MinValue when descending and MaxValue when
                        // ascending, so they come last either way.
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.DueDate ?? DateTime.MinValue).ToList() : list.OrderBy(p => p.DueDate ?? DateTime.MaxValue).ToList();
                    case "Currency":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.Currency ?? string.Empty).ToList() : list.OrderBy(p => p.Currency ?? string.Empty).ToList();
                    case "Amount":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.Amount ?? 0.0m).ToList() : list.OrderBy(p => p.Amount ?? 0.0m).ToList();
                    case "BenAccount":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.GetFormatedBenAccount()).ToList() : list.OrderBy(p => p.GetFormatedBenAccount()).ToList();
                    case "Number":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.GetFormatedNumber()).ToList() : list.OrderBy(p => p.GetFormatedNumber()).ToList();
                    case "Bookingtext":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.Bookingtext ?? string.Empty).ToList() : list.OrderBy(p => p.Bookingtext ?? string.Empty).ToList();
                    case "CMBookingId":
                        // The same end-placement is used as for due dates: -1 when descending and
                        // int.MaxValue when ascending. This assumes booking ids are not negative.
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.CMBookingId ?? -1).ToList() : list.OrderBy(p => p.CMBookingId ?? int.MaxValue).ToList();
                    case "ListName":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.ListName ?? string.Empty).ToList() : list.OrderBy(p => p.ListName ?? string.Empty).ToList();
                    case "Description":
                        return sortOrder == SortOrder.Descending ? list.OrderByDescending(p => p.Description ?? string.Empty).ToList() : list.OrderBy(p => p.Description ?? string.Empty).ToList();
                    // Unknown column names return the input unchanged.
                    default:
                        return list;
                }
            }
            catch { }

            // Reached only when a sort throws, for example from one of the formatters.
            return list;
        }

        private static string GetFormatedBenAddress(this VWPayment payment)
        {
            if (payment != null)
            {
                // The address parts are joined with ", ".
                return payment.GetBeneficiaryAddress().ToDisplayText(", ");
            }
            return string.Empty;
        }

        private static string GetFormatedBenAccount(this VWPayment payment)
        {
            if (payment != null && !string.IsNullOrWhiteSpace(payment.BenAccount))
            {
                var paymentType = payment.PaymentType;
                if (paymentType == null)
                {
                    // Without a payment type, the raw account is returned with no formatting.
                    return payment.BenAccount;
                }

                paymentType = payment.PaymentType;
                // For BVR payments, DisplayFormatTN formats a copy; when it returns false, the raw
                // account is used instead.
                bool? isMatchingType = paymentType.HasValue ? (paymentType.GetValueOrDefault() == (int)WelleTroType.BVR) : (bool?)null;
                if ((isMatchingType != null) && isMatchingType.Value)
                {
                    var stringToFormat = payment.BenAccount;
                    if (ESRFunc.DisplayFormatTN(ref stringToFormat))
                    {
                        return stringToFormat;
                    }
                    return payment.BenAccount;
                }

                paymentType = payment.PaymentType;
                isMatchingType = paymentType.HasValue ? (paymentType.GetValueOrDefault() == (int)WelleTroType.BANK) : (bool?)null;
                // BANK payments whose bank address is not valid use the postal format; those with
                // a valid bank address fall through to IBAN formatting.
                if (((isMatchingType != null) && isMatchingType.Value) && !payment.GetBankAddress().IsValid(false))
                {
                    var stringToFormat = payment.BenAccount;
                    if (ESRFunc.DisplayFormatPK(ref stringToFormat))
                    {
                        return stringToFormat;
                    }
                    return payment.BenAccount;
                }

                return IBANFunc.DisplayFormat(payment.BenAccount);
            }

            return string.Empty;
        }

        private static string GetFormatedNumber(this VWPayment payment)
        {
            // Both Number and Bc are required. Otherwise the result is empty, which sorts first in
            // ascending order.
            if ((payment != null) && !string.IsNullOrWhiteSpace(payment.Number) && !string.IsNullOrEmpty(payment.Bc))
            {
                return Utility.DisplayFormat(payment.Number, payment.Bc);
            }
            return string.Empty;
        }
    }
}
