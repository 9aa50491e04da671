/*
 * Identifying fields for one payment document: a creation time and a sequence number.
 */
using System;
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public class IdentifierDtAzvDocument : IIdentifier
    {
        public DateTime CreatedAt { get; set; }

        public string SequenceNumber { get; set; }
    }
}
