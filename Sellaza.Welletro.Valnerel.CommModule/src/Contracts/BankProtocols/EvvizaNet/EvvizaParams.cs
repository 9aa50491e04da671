using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    /// <summary>
    /// Connection settings for the EvvizaNet protocol, on top of the shared base parameters.
    /// </summary>
    public class EvvizaParams : SellazaParams
    {
        public string Url { get; set; }
        /// <summary>
        /// The unit of this timeout is set by the code that uses it.
        /// </summary>
        public int Pain001UploadTimeout { get; set; }
        public String ContentType { get; set; }
        public String Accept { get; set; }
        public String Encoding { get; set; }
        public String BaseAuthUser { get; set; }
        public String BaseAuthPwd { get; set; }
        public string AcceptLanguage { get; set; }
        public string ForceHTTP { get; set; }
    }
}
