using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    /// <summary>
    /// Request body carrying the bank contract number for the first login step.
    /// </summary>
    public class authenticationReq
    {
        /// <summary>
        /// Given Bank Contract no
        /// </summary>
        public String contract { get; set; }
    }
}
