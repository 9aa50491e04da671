namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    /// <summary>
    /// Stored as numbers; append new states at the end only.
    /// </summary>
    public enum RegistrationStates
    {
        Initial,
        RegistrationConfirmed,

        // The names NovaCloud (021, 041) uses: pending until the cloud accepted the registration.
        RegistrationPending = Initial,
        Active = RegistrationConfirmed,
        Accepted = RegistrationConfirmed,
        RegistrationSucceeded = RegistrationConfirmed
    }
}
