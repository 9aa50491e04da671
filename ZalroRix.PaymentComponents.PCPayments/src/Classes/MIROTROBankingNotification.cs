/*
 * Two notification types, each returning the value at the first list entry from its own local
 * table. Each first writes 0 over a negative entry in the caller's list.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes {
    using System.Collections.Generic;

    public class MIROTROBankingRestNotification : ParentNotification
    {
        public int Parameter(List<int> list)
        {
            int[] paramValues = new int[] { 100, 200, 300, 400 };
            if (list[0] < 0)
            {
                list[0] = 0;
            }
            int index = list[0];

            return paramValues[index];
        }
    }

    public class MIROTROBaningFirstGroupNotification : ParentNotification
    {
        public int Parameter(List<int> list)
        {
            // With only two values, the first entry must be 0 or 1 after clamping; an index of 2
            // or more throws.
            int[] paramValues = new int[] { 100, 200 };
            if (list[0] < 0)
            {
                list[0] = 0;
            }
            int index = list[0];

            return paramValues[index];
        }
    }
}
