/*
 * Holds the Avaloq login endpoint settings in shared static fields that Init fills in for one
 * institution id. Init first writes defaults, then a switch on the id overrides the base address,
 * paths and cookie endpoints for the known ids. The auth endpoint properties are computed on each
 * read by joining context path, auth path and suffix, so they reflect the most recent Init.
 * Because every value is static, Init has to run before any property is read, and a later call
 * with another id changes what every caller sees.
 */
using System;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq
{
    public static class AvaloqConstants
    {
        /// <summary>
        /// Assigned only inside the switch in Init, so an id that matches no case leaves whatever
        /// value it held before, or null if it was never set.
        /// </summary>
        public static string BASE_URL;
        public static LoginTypes LOGIN_TYPE;
        public static string REST_URL;
        public static string XSRF_COOKIE;
        public static string CSRFT759S_COOKIE;
        public static string ACCESS_CALL;
        private static string context_path;
        private static string auth_path;
        private static string maintenanceMessages_path;

        private static string options_retrieve;
        private static string options_select;

        private static string pass_auth_url;
        
        private static string mtan_otp_check;
        private static string mtan_tokens_retrieve;
        private static string mtan_tokens_select;
        
        private static string cronto_tokens_retrieve;
        private static string cronto_tokens_select;
        private static string cronto_challenge;
        private static string cronto_otp_check;
        private static string cronto_otp_poll;

        private static string matrix_challenge;
        private static string matrix_check;

        private static string logout_url;

        /// <summary>
        /// Switchover moment for the secured REST login; it stays null for ids without one, which
        /// keeps SECURE_2022_RESTLOGIN false.
        /// </summary>
        public static DateTime? GOTOSECUREDATE;

        public static bool SECURE_2022_RESTLOGIN;

        /// <summary>
        /// Built on every read, not cached: with the defaults this is "/auth/rest" +
        /// "/public/authentication" + "/password/check/", and after Init("769") auth_path is empty,
        /// so it becomes "/offlinetools-login/password/check/".
        /// </summary>
        public static string PASS_AUTH_URL => context_path + auth_path + pass_auth_url;

        public static string OPTIONS_RETRIEVE => context_path + auth_path + options_retrieve;

        /// <summary>
        /// The suffix keeps a {0} placeholder, so callers must format the chosen id into the result
        /// before sending it; the two token select properties below work the same way.
        /// </summary>
        public static string OPTIONS_SELECT => context_path + auth_path + options_select;

        public static string MTAN_OTP_CHECK => context_path + auth_path + mtan_otp_check;

        public static string MTAN_TOKENS_RETRIEVE => context_path + auth_path + mtan_tokens_retrieve;

        public static string MTAN_TOKENS_SELECT => context_path + auth_path + mtan_tokens_select;

        public static string CRONTO_TOKENS_RETRIEVE => context_path + auth_path + cronto_tokens_retrieve;

        public static string CRONTO_TOKENS_SELECT => context_path + auth_path + cronto_tokens_select;

        public static string CRONTO_CHALLENGE => context_path + auth_path + cronto_challenge;

        public static string CRONTO_OTP_CHECK => context_path + auth_path + cronto_otp_check;

        public static string CRONTO_OTP_POLL => context_path + auth_path + cronto_otp_poll;

        public static string MATRIX_CHALLENGE => context_path + auth_path + matrix_challenge;

        public static string MATRIX_CHECK => context_path + auth_path + matrix_check;

        /// <summary>
        /// Skips auth_path; logout_url is assigned only in the "778" branch, and a null operand in
        /// string concatenation counts as empty.
        /// </summary>
        public static string LOGOUT_URL => context_path + logout_url;


        /// <summary>
        /// Resets the defaults first so each call starts from the same base, and then lets the
        /// matching case overwrite selected fields; no case changes the endpoint suffixes.
        /// </summary>
        public static void Init(string iid)
        {
            LOGIN_TYPE = LoginTypes.Portal;
            REST_URL = "/app-afp/com.avaloq.afs.rest.services/rest";
            XSRF_COOKIE = REST_URL + "/technical/firstLoginCookie";
            CSRFT759S_COOKIE = REST_URL + maintenanceMessages_path;
            ACCESS_CALL = string.Empty;
            context_path = "/auth/rest";
            auth_path = "/public/authentication";
            maintenanceMessages_path = "/public/maintenance-messages?filter=location=@Offlinetool,location=@Offlinetool_Melbetra_VALNEREL";

            pass_auth_url = "/password/check/";
            options_retrieve = "/selection/options/retrieve/";
            options_select = "/selection/options/{0}/select/";

            mtan_otp_check = "/mtan/otp/check/";
            mtan_tokens_retrieve = "/mtan/tokens/retrieve/";
            mtan_tokens_select = "/mtan/tokens/{0}/select/";

            cronto_tokens_retrieve = "/cronto/push-devices/retrieve/";
            cronto_tokens_select = "/cronto/push-devices/{0}/select/";
            cronto_challenge = "/cronto/challenge/retrieve/";
            cronto_otp_check = "/cronto/otp/check/";
            cronto_otp_poll = "/cronto/otp/poll/";

            matrix_challenge = "/matrix/challenge/retrieve/";
            matrix_check = "/matrix/check/";

            // Cleared here so that a switchover date or flag from an earlier call cannot carry
            // over to an id that has none.
            SECURE_2022_RESTLOGIN = false;
            GOTOSECUREDATE = null;
            switch (iid)
            {
                case "769":
                    BASE_URL = "https://ebanking.bank-one.example";
                    LOGIN_TYPE = LoginTypes.Portal;
                    context_path = "/offlinetools-login";
                    auth_path = "";
                    REST_URL = "/com.avaloq.afs.rest.services/rest";
                    XSRF_COOKIE = REST_URL + "/technical/firstLoginCookie";
                    // Chained assignment: both fields get the same access path, which also makes
                    // ACCESS_CALL non-empty for this id.
                    CSRFT759S_COOKIE = ACCESS_CALL = context_path + "/applications/offlinetools/access";
                    GOTOSECUREDATE = new DateTime(2022, 06, 19, 12, 0, 0);
                    break;

                case "778":
                    BASE_URL = "https://portal.bank-two.example";
                    LOGIN_TYPE = LoginTypes.Portal;
                    context_path = "/auth-rest/rest-offline";
                    REST_URL = "/com.avaloq.afs.rest.services/rest";
                    XSRF_COOKIE = REST_URL + "/technical/firstLoginCookie";
                    CSRFT759S_COOKIE = context_path + maintenanceMessages_path;
                    logout_url = auth_path;
                    GOTOSECUREDATE = new DateTime(2022, 03, 15, 12, 0, 0);
                    break;

                case "784":
                    BASE_URL = "https://offlinetool.bank-three.example";
                    LOGIN_TYPE = LoginTypes.Portal;
                    XSRF_COOKIE = null;
                    CSRFT759S_COOKIE = null;
                    // Keeps the default context and auth paths and sets both cookie paths to null.
                    ACCESS_CALL = context_path + auth_path + "/applications/quavarel-offline-tool/access/";
                    break;
            }

            // Evaluated once per Init against local time, so for an id whose date has passed the
            // flag becomes true and keeps that value until Init runs again.
            if (GOTOSECUREDATE.HasValue)
                SECURE_2022_RESTLOGIN = DateTime.Now >= GOTOSECUREDATE.Value;
        }
    }
}
