/*
 * Returns the value at the first list entry from a five-entry table, accepting indexes 0 to 4. A
 * negative entry is first overwritten with 0 in the caller's list. A separate static method maps
 * ISO 20022 notification kinds directly to values from the same table.
 */
using ZalroRix.Shared.Core.Log;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class DirectNetNotification : ParentNotification
    {
        int[] paramValues = new int[] { 100, 200, 300, 400, 500 };
        public int Parameter(List<int> list)
        {
            if (list[0] < 0)
            {
                list[0] = 0;
            }
            int index = list[0];

            return paramValues[index];
        }

        /// <summary>
        /// Never returns null despite the nullable type. NOA and any kind without its own case both
        /// give 500, the last table value.
        /// </summary>
        public static uint? GetIsoParameter(Iso20022Function.Notification isoNotification)
        {
            switch (isoNotification)
            {
                case Iso20022Function.Notification.CND:
                    return 200;
                case Iso20022Function.Notification.CWD:
                    return 300;
                case Iso20022Function.Notification.NOA:
                    return 500;
                case Iso20022Function.Notification.NOA_BatchBooking:
                    return 100;
                case Iso20022Function.Notification.SIA:
                    return 400;
                default:
                    return 500;
            }
        }
    }
}
