/*
 * Holds one timestamp, LastCall, which is DateTime.MinValue until set.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco
{
    public class SessionSharedData
    {
        public DateTime LastCall { get; set; }
    }
}
