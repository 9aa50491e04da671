using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PropAmount
    {
        /// <summary>
        /// Proprietary amount type.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Proprietary amount.
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Currency in which the amount is issued.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Every field is a value type or a string, so this copy is already complete.
        /// </summary>
        public PropAmount Clone()
        {
            return new PropAmount
            {
                Type = Type,
                Amount = Amount,
                Currency = Currency
            };
        }
    }
}
