using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Copies all three strings as they stand; nothing is checked for format or length.
    /// </summary>
    [Serializable]
    public class FinacialInstrumentId
    {
        /// <summary>
        /// The International Securities Identification Number (ISIN) is a 12-character alpha-numerical
        /// code that uniquely identifies a security 
        /// </summary>
        public string Isin { get; set; }
        /// <summary>
        /// Proprietary type
        /// </summary>
        public string IdType { get; set; }
        /// <summary>
        /// Proprietary identifier
        /// </summary>
        public string Id { get; set; }

        public FinacialInstrumentId Clone()
        {
            // Only strings are copied, so the result shares no mutable state with the source.
            return new FinacialInstrumentId { Isin = Isin, IdType = IdType, Id = Id };
        }
    }
}
