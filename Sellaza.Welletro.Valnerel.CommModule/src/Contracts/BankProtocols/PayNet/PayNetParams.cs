using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.PayNet
{
    public class PayNetParams : SellazaParams
    {
        /// <summary>
        /// IsPayNet starts as true, so callers can recognise this as PayNet communication.
        /// </summary>
        public PayNetParams() : base()
        {
            this.IsPayNet = true;
        }

        /// <summary>
        /// Sets URL of Paynet server
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Flags, that this communication is PayNet
        /// </summary>
        public bool IsPayNet { get; set; }
    }
}
