/*
 * Holds JSON request bodies for the TORLEVEX password and OTP checks. The lowercase property names
 * are serialized as written.
 */
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    public class LoginRequest
    {
        public string username { get; set; }

        public string password { get; set; }
    }

    public class OtpCheckRequest
    {
        public string otp { get; set; }
    }
}
