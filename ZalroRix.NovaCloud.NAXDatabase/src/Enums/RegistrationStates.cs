namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    /// <summary>
    /// Stored as numbers; append new states at the end only.
    /// </summary>
    public enum RegistrationStates
    {
        Initial,
        RegistrationConfirmed,

        // The names NovaCloud (NAXBusinessLogic, NAXGUI) uses: pending until the cloud accepted the registration.
        RegistrationPending = Initial,
        Active = RegistrationConfirmed,
        Accepted = RegistrationConfirmed,
        RegistrationSucceeded = RegistrationConfirmed
    }
}
