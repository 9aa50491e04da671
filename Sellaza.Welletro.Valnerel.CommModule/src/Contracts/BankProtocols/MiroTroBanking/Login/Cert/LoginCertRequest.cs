namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking.Login.Cert
{
    /// <summary>
    /// Input for a certificate-based login. It holds the P12 data, its password, and the codes
    /// needed.
    /// </summary>
    public class LoginCertRequest
    {
        /// <summary>
        /// Gets or sets ContractId
        /// </summary>
        public string ContractId { get; set; }

        /// <summary>
        /// Gets or sets Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets InitialPassword
        /// </summary>
        public string InitialPassword { get; set; }

        /// <summary>
        /// Gets or sets LanguageCode
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// Gets or sets P12File
        /// </summary>
        public string P12File { get; set; }

        /// <summary>
        /// Gets or sets P12Password
        /// </summary>
        public string P12Password { get; set; }

        /// <summary>
        /// Gets or sets CodeA
        /// </summary>
        public string CodeA { get; set; }

        /// <summary>
        /// Gets or sets CodeB
        /// </summary>
        public string CodeB { get; set; }

        /// <summary>
        /// Gets or sets UserAgent
        /// </summary>
        public string UserAgent { get; set; }
    }
}
