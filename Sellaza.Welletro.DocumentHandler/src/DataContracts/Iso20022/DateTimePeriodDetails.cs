/*
 * Holds a period as a start DateTime and an end DateTime. Clone copies both values, and because
 * DateTime is a value type the copy is independent. Nothing checks that the start comes before the
 * end.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class DateTimePeriodDetails
    {
        /// <summary>
        ///     Periodendatum von
        /// </summary>
        public DateTime FromDateTime { get; set; }

        /// <summary>
        ///     Periodendatum bis
        /// </summary>
        public DateTime ToDateTime { get; set; }

        public DateTimePeriodDetails Clone()
        {
            return new DateTimePeriodDetails()
            {
                FromDateTime = FromDateTime,
                ToDateTime = ToDateTime
            };
        }
    }
}
