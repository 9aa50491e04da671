/*
 * Gathers the settings one bank needs for the e-banking connection. These are identity and
 * validity, URL and host name, proxy address and credentials, and user agent. They also hold the
 * server paths for the authentication, client and soft-certificate steps, a server type, text
 * defaults for e-doc requests and an MT940 download type.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    public class SellazaEbankingParams
    {
        public bool IsBankValid { get; set; }

        public int BankId { get; set; }

        public string BankName { get; set; }

        public string BankShortName { get; set; }

        public string Url { get; set; }

        public string HttpProxy { get; set; }

        public string HttpProxyUser { get; set; }

        public string HttpProxyPassword { get; set; }

        public string UserAgent { get; set; }

        public string Fqdn { get; set; }

        public string AuthenticationPath { get; set; }

        public string ClientPath { get; set; }

        public string SoftCertAktivationPath { get; set; }

        public string SoftCertAuthenticationPath { get; set; }

        public int ServerType { get; set; }

        public string EDocRequestMsgStatus { get; set; }

        public string EDocRequestStartDate { get; set; }

        public string EDocRequestEndDate { get; set; }

        public int Mt940DownloadType { get; set; }
    }
}
