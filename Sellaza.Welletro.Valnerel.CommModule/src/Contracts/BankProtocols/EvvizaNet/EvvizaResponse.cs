/*
 * Reply with id, message and date, plus a nested response.authentication object that carries the
 * remaining attempt count as a string.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class EvvizaResponse
    {
        public String id { get; set; }

        public String message { get; set; }

        public String date { get; set; }

        public response response { get; set; }
    }

    public class response
    {
        public authentication authentication { get; set; }
    }

    public class authentication
    {
        public string remainingAttempts { get; set; }
    }
}
