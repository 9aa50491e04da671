using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class Availability
    {
        /// <summary>
        /// Number of days the specified amount is going to be available, if null then type "IMMD" should be used OR other types (proprietary codes)
        /// </summary>
        public int? NumberOfDays { get; set; }

        /// <summary>
        /// The actual date the specified amount is going to be available
        /// </summary>
        public DateTime? ActualDate { get; set; }

        /// <summary>
        /// The specified amount that is going to be available
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// The specified currency (ISO 4217, String, type = ActiveOrHistoricCurrencyCode)
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// All members are values or strings, so a member-wise copy is a full copy.
        /// </summary>
        public Availability Clone()
        {
            return new Availability
            {
                NumberOfDays = NumberOfDays,
                ActualDate = ActualDate,
                Amount = Amount,
                Currency = Currency
            };
        }
    }
}
