/*
 * Plain settings for a DirectNet connection: proxy address and credentials, a language code, and
 * the vendor application name and version.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet
{
    public class DxiParams
    {
        public string HttpProxy { get; set; }
        public string HttpProxyUser { get; set; }
        public string HttpProxyPassword { get; set; }
        public string LanguageCode { get; set; }
        public string VendorApplication { get; set; }
        public string VendorVersion { get; set; }
    }
}
