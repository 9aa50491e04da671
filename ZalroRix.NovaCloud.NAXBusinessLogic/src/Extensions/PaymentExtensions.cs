/*
 * Formats a payment as a single comma-separated line made of the beneficiary name or account, the
 * amount with its currency, the booking text and the communication reference, leaving out the
 * parts that are empty.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    using System.Text;

    using ZalroRix.Shared.Core.StructuredAddress;
    using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

    public static class PaymentExtensions
    {
        public static string ToDisplayText(this Payment payment)
        {
            if (payment == null)
            {
                return string.Empty;
            }

            StringBuilder str = new StringBuilder();

            // The name is used when it has non-whitespace content; otherwise the account is used
            // if it is non-empty. The account check lets a whitespace-only account through.
            var beneficiaryName = payment.GetBeneficiaryName();
            if (!string.IsNullOrWhiteSpace(beneficiaryName))
            {
                str.Append(beneficiaryName);
            }
            else if (!string.IsNullOrEmpty(payment.BenAccount))
            {
                str.Append(payment.BenAccount);
            }

            // A separator is added only when a name or account was written, so the line never
            // starts with a comma.
            if (str.Length > 0)
            {
                str.Append(", ");
            }

            // The amount is always written with two decimals, for example 12.5 and EUR gives
            // "12.50 EUR". With no format provider given, the decimal separator follows the
            // current culture.
            str.AppendFormat("{0:0.00} {1}", payment.Amount, payment.Currency);

            if (!string.IsNullOrEmpty(payment.Bookingtext))
            {
                if (str.Length > 0)
                {
                    str.Append(", ");
                }

                str.Append(payment.Bookingtext);
            }

            if (!string.IsNullOrEmpty(payment.ComReference))
            {
                if (str.Length > 0)
                {
                    str.Append(", ");
                }

                str.Append(payment.ComReference);
            }


            return str.ToString();
        }
    }
}
