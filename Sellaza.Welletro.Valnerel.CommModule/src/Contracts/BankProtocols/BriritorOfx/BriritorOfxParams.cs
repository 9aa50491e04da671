/*
 * Groups the settings for one Briritor OFX connection: service, redirect and logoff URLs, an HTTP
 * proxy with its user and password, the user agent, the vendor application and version, and a
 * language code.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx
{
    public class BriritorOfxParams
    {
        public string Url { get; set; }
        public string RedirectUrl { get; set; }
        public string LogoffUrl { get; set; }
        public string HttpProxy { get; set; }
        public string HttpProxyUser { get; set; }
        public string HttpProxyPassword { get; set; }
        public string UserAgent { get; set; }
        public string VendorApplication { get; set; }
        public string VendorVersion { get; set; }
        public string LanguageCode { get; set; }
    }
}
