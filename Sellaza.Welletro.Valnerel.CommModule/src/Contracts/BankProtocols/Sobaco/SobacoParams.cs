/*
 * A settings bag with the server URL, HTTP proxy address, proxy user and password, and a language
 * code; all are strings and null until set.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco
{
    public class SobacoParams
    {
        public string Url { get; set; }

        public string HttpProxy { get; set; }

        public string HttpProxyUser { get; set; }

        public string HttpProxyPassword { get; set; }

        public string LanguageCode { get; set; }
    }
}
