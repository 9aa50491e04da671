/*
 * Holds the TORLEVEX base address and the relative login paths as compile-time constants. Each
 * path starts with a slash, and combining them is left to callers.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    public class TORLEVEXConstants
    {
        public const string URL_BASE          = "https://developer.torlevex.li";
        public const string LOGIN_PART_COMMON = "/login/thirdparty/authentication";
        public const string LOGIN_PASSWORD    = "/password/check";
        public const string LOGIN_CRONTO      = "/cronto/challenge";
        public const string LOGIN_CRONTO_OTP  = "/cronto/otp/check";
    }
}
