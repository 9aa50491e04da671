/*
 * Sorts a payment collection by a column name and direction for display, returning the items in a
 * new collection when sorting succeeds. TrySort handles the null, empty and no-sort cases, copies
 * the items into a list and passes it to the private Sort. It rebuilds a collection from the
 * result only if no items were lost; an exception or a count mismatch returns the input unchanged.
 * Sort groups every column except Currency by currency first and then orders by the chosen column
 * within each currency. Three private helpers turn address, account and number into display
 * strings, so those columns compare as formatted text.
 */
namespace ZalroRix.Shared.DAL.DalUserData.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core.StructuredAddress;
    using SELLAZA.CoreLib;

    /// <summary>
    /// Sort extension for collection <see cref="VWPayPaymentCollection"/>.
    /// </summary>
    public static class VWPayPaymentCollectionExtensions
    {
        /// <summary>
        /// Does sort the <see cref="VWPayPaymentCollection"/> collection in the given order.
        /// </summary>
        /// <param name="collection"> The collection.</param>
        /// <param name="sortBy"> The column as string.</param>
        /// <param name="sortOrder"> The sort ordner <see cref="SortOrder"/>.</param>
        /// <returns>
        /// Returns the sorted <see cref="VWPayPaymentCollection"/> collection.
        /// If an exception occurs, the original collection will be returned.
        /// </returns>
        public static VWPayPaymentCollection TrySort(this VWPayPaymentCollection collection, string sortBy, SortOrder sortOrder)
        {
            // A null input gives null back, not an empty collection.
            if (collection == null)
            {
                return null;
            }

            if (!collection.Any())
            {
                return collection;
            }

            // A missing column or SortOrder.None means no sorting, and the same instance is
            // returned rather than a copy.
            if (string.IsNullOrEmpty(sortBy) || sortOrder == SortOrder.None)
            {
                return collection;
            }

            try
            {
                // ToList copies the items, so the caller's collection is never reordered in place.
                var sortedlist = collection.ToList().Sort(sortBy, sortOrder);
                // The count check makes sure Sort returned every item; otherwise the original
                // collection is returned as a fallback.
                if (sortedlist != null && sortedlist.Count == collection.Count)
                {
                    // A fresh collection is built, so a successful sort always hands back a
                    // different instance from the input.
                    var resultcollection = new VWPayPaymentCollection();
                    foreach (var payment in sortedlist)
                    {
                        resultcollection.Add(payment);
                    }

                    return resultcollection;
                }
            }
            catch (Exception)
            {
                // nothing todo just return the original
            }

            return collection;
        }

        /// <summary>
        /// Returns a new empty list for null or empty input and the same list for no sort or an
        /// unknown column. Otherwise it returns a new list from LINQ ordering, which is stable, so
        /// items with equal keys keep their input order.
        /// </summary>
        private static List<VWPayPayment> Sort(this List<VWPayPayment> list, string sortBy, SortOrder sortOrder)
        {
            if (list == null || !list.Any())
            {
                return new List<VWPayPayment>();
            }

            if (string.IsNullOrEmpty(sortBy) || sortOrder == SortOrder.None)
            {
                return list;
            }

            // Column names are matched case-sensitively, so a name differing only in case falls
            // through to the default branch.
            switch (sortBy)
            {
                case "BenAddr1":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            // Currency stays ascending even for a descending sort; only the second
                            // key is reversed, so currency groups keep their order in both
                            // directions.
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.GetFormatedBenAddress()).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.GetFormatedBenAddress()).ToList();
                    }

                case "DueDate":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            // Null dates become MinValue when descending and MaxValue when
                            // ascending, so payments without a due date come last within their
                            // currency in both directions.
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.DueDate ?? DateTime.MinValue).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.DueDate ?? DateTime.MaxValue).ToList();
                    }

                case "Currency":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                             // Currency is the only column sorted descending at the top level, and
                             // it has no secondary key.
                             return list.OrderByDescending(p => p.Currency ?? string.Empty).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ToList();
                    }

                case "Amount":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            // A null amount counts as zero, so it sorts among the zero amounts
                            // rather than at one end.
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.Amount ?? 0.0M).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.Amount ?? 0.0M).ToList();
                    }

                case "BenAccount":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.GetFormatedBenAccount()).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.GetFormatedBenAccount()).ToList();
                    }

                case "Number":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.GetFormatedNumber()).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.GetFormatedNumber()).ToList();
                    }

                case "Bookingtext":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.Bookingtext ?? string.Empty).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.Bookingtext ?? string.Empty).ToList();
                    }

                case "CMBookingId":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            // As with due dates, a null booking id becomes -1 when descending and
                            // int.MaxValue when ascending, which places it after all non-negative
                            // ids either way.
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.CMBookingId ?? -1).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.CMBookingId ?? int.MaxValue).ToList();
                    }

                case "ListName":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.ListName ?? string.Empty).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.ListName ?? string.Empty).ToList();
                    }

                case "Description":
                    {
                        if (sortOrder == SortOrder.Descending)
                        {
                            return list.OrderBy(p => p.Currency ?? string.Empty).ThenByDescending(p => p.Description ?? string.Empty).ToList();
                        }

                        return list.OrderBy(p => p.Currency ?? string.Empty).ThenBy(p => p.Description ?? string.Empty).ToList();
                    }

                default:
                    // Unknown columns leave the list as it is; TrySort still copies it into a new
                    // collection because the counts match.
                    return list;
            }
        }

        /// <summary>
        /// Compares the beneficiary address as the comma-separated display text, so sorting follows
        /// what the user sees.
        /// </summary>
        private static string GetFormatedBenAddress(this VWPayPayment payment)
        {
            if (payment != null)
            {
                return payment.GetBeneficiaryAddress().ToDisplayText(", ");
            }
            return string.Empty;
        }

        /// <summary>
        /// A blank account gives an empty string. With a null PaymentType the raw account is used.
        /// Type 0 uses DisplayFormatTN, and type 1 without a valid bank address uses
        /// DisplayFormatPK; either falls back to the raw account when the formatter returns false.
        /// All other cases use the IBAN display format.
        /// </summary>
        private static string GetFormatedBenAccount(this VWPayPayment payment)
        {
            if (payment != null && !string.IsNullOrWhiteSpace(payment.BenAccount))
            {
                if (payment.PaymentType == null)
                {
                    return payment.BenAccount;
                }

                if (payment.PaymentType == 0)
                {
                    var formattedAccount = payment.BenAccount;
                    if (ESRFunc.DisplayFormatTN(ref formattedAccount))
                    {
                        return formattedAccount;
                    }

                    return payment.BenAccount;
                }

                if (payment.PaymentType == 1 && !payment.GetBankAddress().IsValid(false))
                {
                    var formattedAccount = payment.BenAccount;
                    if (ESRFunc.DisplayFormatPK(ref formattedAccount))
                    {
                        return formattedAccount;
                    }

                    return payment.BenAccount;
                }

                return IBANFunc.DisplayFormat(payment.BenAccount);
            }
            return string.Empty;
        }

        /// <summary>
        /// Both Number and Bc must be present; otherwise an empty string is returned, so such
        /// payments sort first when ascending and last when descending.
        /// </summary>
        private static string GetFormatedNumber(this VWPayPayment payment)
        {
            if (payment != null && !string.IsNullOrWhiteSpace(payment.Number) && !string.IsNullOrEmpty(payment.Bc))
            {
                return Utility.DisplayFormat(payment.Number, payment.Bc);
            }

            return string.Empty;
        }
    }
}
