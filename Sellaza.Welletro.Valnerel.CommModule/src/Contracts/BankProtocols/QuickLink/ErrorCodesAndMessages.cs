/*
 * Maps a numeric error code to a message from StringResource, choosing the lookup table by
 * communication scenario. GetMessage handles code 500 first for every scenario, then passes the
 * code to one private method per scenario, each a switch from code to resource string. Codes a
 * table does not list fall back to QL_Unknown, except in the MT and ISO download tables, which
 * fall back to QL_OtherErrors. A scenario without a case yields an empty string.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink
{
    public class ErrorCodesAndMessages
    {
        /// <summary>
        /// Example: (eLogin, 401) returns QL_Login_UserOrPassIncorrect and (eLogin, 999) returns
        /// QL_Unknown. (eMtDownload, 500) returns QL_FatalError because the 500 check runs before
        /// the switch.
        /// </summary>
        public static string GetMessage(ECommScenario scenario, int errorCode)
        {
            // Stays empty when the scenario matches no case below, so callers can get an empty
            // string instead of a fallback message.
            string result = string.Empty;

            if (errorCode == 500)
            {
                result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_FatalError;
            }
            else
            {
                switch (scenario)
                {
                    case ECommScenario.eLogin:
                        result = getLoginCodes(errorCode);
                        break;
                    case ECommScenario.eChallenge:
                        result = getChallengeCodes(errorCode);
                        break;
                    case ECommScenario.eMtDownload:
                        result = getMtDownloadCodes(errorCode);
                        break;
                    case ECommScenario.eIsoDownload:
                        result = getIsoDowlnloadCodes(errorCode);
                        break;
                    case ECommScenario.eUploadSync:
                        result = getUploadCodes(errorCode);
                        break;
                    case ECommScenario.eUploadAsync:
                        result = getUploadAsyncCodes(errorCode);
                        break;
                    case ECommScenario.eLogout:
                        result = getLogoutCodes(errorCode);
                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// Maps only 400 and 403. Its 403 shares the contract-not-authorized message with the
        /// synchronous upload table, while its 400 reports missing JSON request fields rather than
        /// an invalid format.
        /// </summary>
        private static string getUploadAsyncCodes(int errorCode)
        {
            string result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Unknown;
            switch (errorCode)
            {
                case 400:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_JsonRequestMissingFields;
                    break;
                case 403:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_PainContractNotAuthorized;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Only 401 has its own message; every other code gives QL_Unknown.
        /// </summary>
        private static string getLogoutCodes(int errorCode)
        {
            if (errorCode == 401)
            {
                return Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Unauthorized;
            } else
            {
                return Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Unknown;
            }
        }
        /// <summary>
        /// 410 returns the challenge-rejected resource, the same one the challenge table uses for
        /// 410.
        /// </summary>
        private static string getLoginCodes(int errCode)
        {
            string result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Unknown;
            switch (errCode)
            {
                case 401:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Login_UserOrPassIncorrect;
                    break;
                case 403:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Login_LockedContract;
                    break;
                case 406:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Login_ProcNotSupported;
                    break;
                case 410:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Challenge_RejectedByUser;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 403 reuses the login table's locked-contract message, so both scenarios report a locked
        /// contract the same way.
        /// </summary>
        private static string getChallengeCodes(int errCode)
        {
            string result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Unknown;
            switch (errCode)
            {
                case 302:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Challenge_LoginActive;
                    break;
                case 401:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Challenge_NoAnswerFromSMSS;
                    break;
                case 403:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Login_LockedContract;
                    break;
                case 408:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Challenge_Timeout;
                    break;
                case 410:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Challenge_RejectedByUser;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Four codes are mapped, and 413 reports QL_MoreThan1500Payments; any other code falls
        /// back to QL_Unknown.
        /// </summary>
        private static string getUploadCodes(int errorCode)
        {
            string result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_Unknown;
            switch (errorCode)
            {
                case 400:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_PainInvalidFormat;
                    break;
                case 403:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_PainContractNotAuthorized;
                    break;
                case 406:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_PainMoreFilesInZip;
                    break;
                case 413:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_MoreThan1500Payments;
                    break;

            }
            return result;
        }

        /// <summary>
        /// Unlike the login, challenge and upload tables, this one falls back to QL_OtherErrors,
        /// and 404 has its own message rather than the no-data one.
        /// </summary>
        private static string getMtDownloadCodes(int errorCode)
        {
            // The empty start value is always replaced, because the switch below has a default
            // branch.
            string result = string.Empty;

            switch (errorCode)
            {
                case 400:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_NoData;
                    break;
                case 401:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_InvalidSession;
                    break;
                case 404:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_NoDepositUnderMaterial;
                    break;
                case 410:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_NoData410;
                    break;
                case 500:
                default:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_OtherErrors;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Here 400 and 404 both map to QL_NoData, and 409 maps to QL_FetchOriginals, a code the MT
        /// table does not list.
        /// </summary>
        private static string getIsoDowlnloadCodes(int errorCode)
        {
            string result = string.Empty;

            switch (errorCode)
            {
                case 400:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_NoData;
                    break;
                case 401:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_InvalidSession;
                    break;
                case 404:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_NoData;
                    break;
                case 409:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_FetchOriginals;
                    break;
                case 500:
                default:
                    result = Sellaza.Welletro.Valnerel.CommModule.Resources.StringResource.QL_OtherErrors;
                    break;
            }

            return result;
        }
    }
}
