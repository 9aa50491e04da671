using OtpNet;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Two-factor login with an authenticator app: time-based one-time passwords (TOTP, RFC 6238:
    /// 6 digits, 30 seconds) over a Base32 secret, the form the QR code hands to the app.
    /// </summary>
    public static class OneTimePasswordAuthenticator
    {
        /// <summary>A new random secret (160 bits), Base32.</summary>
        public static string NewSecret
        {
            get { return Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(20)); }
        }

        /// <summary>
        /// True when the code is the current one of the secret, or that of the step before or
        /// after (clock drift, typing time).
        /// </summary>
        public static bool VerifyPassword(string secret, int password)
        {
            if (string.IsNullOrEmpty(secret))
                return false;
            Totp totp = new Totp(Base32Encoding.ToBytes(secret));
            return totp.VerifyTotp(password.ToString("D6"), out long timeStepMatched, VerificationWindow.RfcSpecifiedNetworkDelay);
        }
    }
}
