/*
 * Request bodies: username and password, an otp value, and a challengeResponse dictionary that
 * Json.NET writes as one JSON object.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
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

    public class MatrixCheckRequest
    {
        public Dictionary<string, string> challengeResponse { get; set; }
    }
}
