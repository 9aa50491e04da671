/*
 * Error reply with id, message and date as public string fields.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class EvvizaErrorResponse
    {
        public String id;

        public String message;

        public String date;
    }
}
