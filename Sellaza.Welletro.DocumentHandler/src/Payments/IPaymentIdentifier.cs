/*
 * Lookups over Guid-to-string maps: a group match yields one Guid or null, a transaction match
 * yields a list.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public interface IPaymentIdentifier
    {
        Guid? FindGroupByIdentifier(string identifier, Dictionary<Guid, string> values);

        List<Guid> FindTransactionsByIdentifier(string identifier, Dictionary<Guid, string> values);
    }
}
