namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Minimal password strength a mandator requires (stored by name).
    /// </summary>
    public enum PasswordStrength
    {
        PasswordStrengthEightDigitWithSpecialCharAndCapital
    }
}
