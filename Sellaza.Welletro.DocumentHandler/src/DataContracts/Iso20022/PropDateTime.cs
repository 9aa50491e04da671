/*
 * Pairs a proprietary date type with its date. Dt is not nullable, so an unset value is
 * DateTime.MinValue; Clone copies both members.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PropDateTime
    {
        /// <summary>
        /// Proprietary date type.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Proprietary date.
        /// </summary>
        public DateTime Dt { get; set; }

        public PropDateTime Clone()
        {
            return new PropDateTime
            {
                Type = Type,
                Dt = Dt
            };
        }
    }
}
