/*
 * Returns the five-entry table's value at the first list entry. A negative entry is overwritten
 * with 1 in the caller's list, so it yields 200.
 */
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class ELinkONBANotification : ParentNotification
    {
        public int Parameter(List<int> list)
        {
            int[] paramValues = new int[] { 100, 200, 300, 400, 500 };
            if (list[0] < 0)
            {
                list[0] = 1;
            }
            int index = list[0];

            return paramValues[index];
        }
    }
}
