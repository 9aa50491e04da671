/*
 * Clamps every negative list entry to 0 in the caller's list, then reads the first three entries
 * as bits of an eight-entry table index.
 */
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class PostFinanceNotification : ParentNotification
    {
        int[] paramValues = new int[] { 100, 200, 800, 700, 300, 400, 500, 600 };
        public int Parameter(List<int> list)
        {


            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] < 0)
                {
                    list[i] = 0;
                }
            }
            // Example: entries 1, 0, 1 give index 1 + 0 + 4 = 5, which returns 400.
            int index = list[0] + list[1] * 2 + list[2] * 4;

            return paramValues[index];
        }
    }
}
