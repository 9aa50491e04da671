/*
 * Identifies a transaction by payment information and instruction identifiers, each with its own
 * prefix field; HasValue is true when either identifier is non-empty, and the prefixes play no
 * part in it.
 */
using System;
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public class IdentifierPainTransaction : IIdentifier
    {
        public string PmtInfId { get; set; }

        public string InstrId { get; set; }

        public string PmntInfIdPrefix { get; set; }

        public string InstrIdPrefix { get; set; }

        public bool HasValue()
        {
            return (!(String.IsNullOrEmpty(PmtInfId)) || !(String.IsNullOrEmpty(InstrId)));
        }
    }
}
