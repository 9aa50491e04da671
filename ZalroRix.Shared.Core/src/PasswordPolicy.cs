using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Represents the password policy informations
    /// </summary>
    public class PasswordPolicy
    {
        /// <summary>
        /// Requires six or more characters, one ASCII capital, and one character that is not an
        /// ASCII letter, digit or umlaut. For example, "Secret!" passes, while "Ärger!x" lacks an
        /// A-Z capital.
        /// </summary>
        private static readonly Regex PASSWORD_POLICY = new Regex(@"^(?=.*[A-Z])(?=.*[^a-zA-Z0-9äöüÖÄÜ]).{6,}$", RegexOptions.Compiled);

        /// <summary>
        /// Checks if a <paramref name="password"/> meets the password policy.
        /// </summary>
        /// <param name="password">The password to check.</param>
        /// <returns><c>true</c> if the password meets the password policy; otherwise, <c>false</c>.</returns>
        public static bool MeetsPasswordPolicy(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }

            return PASSWORD_POLICY.IsMatch(password);
        }
    }
}
