/*
 * Returns the four-entry table's value at the first list entry, after clamping a negative entry to
 * 0 in the caller's list.
 */
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class AvaloqNotification : ParentNotification
    {
        int[] paramValues = new int[] { 100, 200, 300, 400 };
        public int Parameter(List<int> list)
        {
            if (list[0] < 0)
            {
                list[0] = 0;
            }
            int index = list[0];

            return paramValues[index];
        }
    }
}
