namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Provides extensions to easily manipulate <see cref="TwoFactorAuthentificationState"/> options.
    /// </summary>
    public static class TwoFactorAuthentificationStateExtensions
    {
        /// <summary>
        /// Determines the current state of the two factor authentification.
        /// </summary>
        /// <param name="secret">The secret string.</param>
        /// <param name="initialOnetimePassword">The initial one time password (only to intialize the secret token).</param>
        /// <returns>The determined two factor usage state.</returns>
        public static TwoFactorAuthentificationState DetermineState(string secret, string initialOnetimePassword)
        {
            // The secret is checked first, so without it the state is Disabled even if an initial
            // password is given. Whitespace-only values count as missing.
            if (string.IsNullOrWhiteSpace(secret))
            {
                return TwoFactorAuthentificationState.Disabled;
            }

            if (string.IsNullOrWhiteSpace(initialOnetimePassword))
            {
                return TwoFactorAuthentificationState.WaitingForInitialization;
            }

            return TwoFactorAuthentificationState.Enabled;
        }

        /// <summary>
        /// Translates the specified value.
        /// </summary>
        /// <param name="usageState">Current two factor usage state.</param>
        /// <returns>Translated value. If the value is not in the mapping, the original value is returned.</returns>
        public static string Translate(this TwoFactorAuthentificationState usageState)
        {
            switch (usageState)
            {
                case TwoFactorAuthentificationState.Disabled:
                    return Strings.TwoFactorAuthentificationStateDisabled;
                case TwoFactorAuthentificationState.WaitingForInitialization:
                    return Strings.TwoFactorAuthentificationStateWaitingForInitialization;
                case TwoFactorAuthentificationState.Enabled:
                // Every value outside the two cases above is shown with the Enabled text, not only
                // Enabled itself.
                default:
                    return Strings.TwoFactorAuthentificationStateEnabled;
            }
        }
    }
}
