namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    /// <summary>
    /// Stored as numbers; append new states at the end only.
    /// </summary>
    public enum RegistrationStates
    {
        Initial,
        RegistrationConfirmed
    }
}
