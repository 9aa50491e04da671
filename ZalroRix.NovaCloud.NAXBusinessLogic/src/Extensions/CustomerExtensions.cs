/*
 * Joins a Customer's FN, LN and LNZ into one display string, skipping null or empty parts; a null
 * customer gives an empty string.
 */
#region Usings

using ZalroRix.NovaCloud.NAXDatabase.Entities;
using System.Linq;
using System.Text;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    public static class CustomerExtensions
    {
        public static string ToDisplayText(this Customer customer)
        {
            if (customer == null)
            {
                return string.Empty;
            }
            StringBuilder firstname = new StringBuilder();
            if (!string.IsNullOrEmpty(customer.FN))
            {
                firstname.Append(customer.FN);
            }
            // A separator precedes a part only when text is already written, so FN "A", an empty
            // LN and LNZ "C" give "A, C" with no doubled or leading comma.
            if (!string.IsNullOrEmpty(customer.LN))
            {
                if (firstname.Length > 0)
                {
                    firstname.Append(", ");
                }
                firstname.Append(customer.LN);
            }
            if (!string.IsNullOrEmpty(customer.LNZ))
            {
                if (firstname.Length > 0)
                {
                    firstname.Append(", ");
                }
                firstname.Append(customer.LNZ);
            }
            return firstname.ToString();
        }
    }
}
