using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    /// <summary>
    /// Request body carrying the contract password for the password login step.
    /// </summary>
    public class authenticationPwd
    {
        /// <summary>
        /// Given Bank Contract Password
        /// </summary>
        public String password { get; set; }
    }
}
