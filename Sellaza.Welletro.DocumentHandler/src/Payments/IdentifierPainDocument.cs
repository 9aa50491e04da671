/*
 * Identifies a document by its message identifier; HasValue is false when that identifier is null
 * or empty.
 */
using System;
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public class IdentifierPainDocument : IIdentifier
    {
        public string MsgId { get; set; }

        public bool HasValue()
        {
            return !(String.IsNullOrEmpty(MsgId));
        }
    }
}
