namespace XHelper.ServiceContracts.Data
{
    /// <summary>
    /// Input for a EVVIZA OAuth login; OAuthLoginEnabled and OAuthInit are separate flags, both left
    /// to the implementation.
    /// </summary>
    public class EvvizaOAuthRequestPar
    {
        public bool OAuthLoginEnabled { get; set; }

        public bool OAuthInit { get; set; }

        public string Url { get; set; }

        public string Url_OAuth { get; set; }

        public string AcceptLanguage { get; set; }

        public string UserAgent { get; set; }

        public string UserId { get; set; }
    }
}
