/*
 * Holds the fixed settings for EvvizaNet: host names, URL paths for sessions, logout, payments,
 * documents and challenge-response, content and accept types, encoding and login flags.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet
{
    public static class EvvizaNetConstants
    {
        /// <summary>
        /// These flags and URLs are const, so their values are compiled into each caller.
        /// </summary>
        public const bool OAUTH_LOGIN_ENABLED = false;
        public const string ENCODING = "ISO-8859-1";
        public const string URL = "mobile.evviza.ch";
        public const string URL_OAUTH = "auth.evviza.ch";
        public const bool OAUTH_INIT = true;
        public const string URL_PATH = "/IHB_Mobile";
        public const string AUTH_URL = "/security/sessions";
        public const string LOGOUT_URL = "/user/security/sessions";
        public const string LOGOUT_URL_OAUTH = "/logout";
        /// <summary>
        /// These are plain static fields rather than const or readonly, so any code can reassign
        /// them at run time.
        /// </summary>
        public static string EVVIZA_BASE_AUTH_USER = "<BASE_AUTH_USER>";
        public static string EVVIZA_BASE_AUTH_PWD = "<BASE_AUTH_PASSWORD>";
        public static string CONTENT_TYPE_XML = "application/xml";
        public static string CONTENT_TYPE_JSON = "application/json";
        /// <summary>
        /// Both accept types request version 1.11 of the XML and JSON formats.
        /// </summary>
        public static string ACCEPT_XML = "application/xml;version=1.11";
        public static string ACCEPT_JSON = "application/json;version=1.11";
        public static string FILE_UPLOAD_URL_OPERATION = "/user/payments/files";
        public static string CHALLENGE_RESPONSE_URL_OPERATION = "/sessions/challenge-response";
        public static string SEND_PASSWORD_URL_OPERATION = "/security/sessions/password";
        /// <summary>
        /// Has the same path as AUTH_URL.
        /// </summary>
        public static string POOL_MAUTH_CHALLENGE = "/security/sessions";
        public static string FILE_DOWNLOAD_URL_OPERATION = "/user/documents";
        public static string MESSAGE_MODE_JSON = "json";
        public static string MESSAGE_MODE_XML = "xml";

    }
}
