/*
 * Returns the five-entry table's value at the first list entry. A negative entry is overwritten
 * with 4 in the caller's list, so it yields 500.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    using System.Collections.Generic;

    public class FinnovaNotification : ParentNotification
    {
        int[] paramValues = new int[] { 100, 200, 300, 400, 500 };
        public int Parameter(List<int> list)
        {
            if (list[0] < 0)
            {
                list[0] = 4;
            }
            int index = list[0];

            return paramValues[index];
        }
    }
}
