/*
 * Identifies a payment document by a single sender identifier string.
 */
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public class IdentifierDtaDocument : IIdentifier
    {
        public string SenderId { get; set; }
    }
}
