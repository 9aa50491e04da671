/*
 * Declares the QuickLink login shapes: the credentials request, the one-time-password challenge
 * and code exchange, and smart-login responses whose timeout and poll values arrive as strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink
{
    public class LoginRequest
    {
        public string vertrag { get; set; }

        public string passwort { get; set; }
    }

    public class OneTimePassResponse
    {
        public string otp_karte { get; set; }

        public string otp_position { get; set; }
    }

    public class SmartLoginV1Response
    {
        public string login_procedure { get; set; }

        public string timeout { get; set; }

        public string poll_interval { get; set; }
    }

    /// <summary>
    /// Adds device and transaction timeouts to the V1 fields, so V2 data can also be read through a
    /// V1 reference.
    /// </summary>
    public class SmartLoginV2Response : SmartLoginV1Response
    {
        public string timeout_device { get; set; }

        public string timeout_transaction { get; set; }
    }

    public class OtpCodeRequest
    {
        public string otp_code { get; set; }
    }

    public class OtpCodeResponse
    {
        public string outcome { get; set; }

        /// <summary>
        /// message, cause and loggedInDeviceId are typed object, which leaves their content shape
        /// open.
        /// </summary>
        public object message { get; set; }

        public object cause { get; set; }

        public bool properlyLoggedOut { get; set; }
        
        public bool invalidateSession { get; set; }

        public int bankId { get; set; }

        public string vertragsNr { get; set; }

        public object loggedInDeviceId { get; set; }
    }
}
