namespace ZalroRix.NovaCloud.NAXBusinessLogic.Enums
{
    public static class CloudRegistrationWizardStepsExtensions
    {
        /// <summary>
        /// The cast does no range check, so any int outside the declared members becomes an unnamed
        /// step value rather than failing.
        /// </summary>
        public static CloudRegistrationWizardSteps ToStep(this int i)
        {
            return (CloudRegistrationWizardSteps)i;
        }
    }

    /// <summary>
    /// Members take implicit values from zero in declaration order, so reordering or inserting
    /// changes the result of ToStep for stored or passed integers.
    /// </summary>
    public enum CloudRegistrationWizardSteps
    {
        Welcome,
        RegistrationType,
        RegistrationCodeRequest,
        RegistrationCode,
        RegistrationInfo,
        ContactInfo,
        Deregistration,
        Finish,
        Error,
        Unknown,

        // The names the registration wizard (NAXGUI) uses; a wizard with no next page goes to the closing page.
        ContactInformation = ContactInfo,
        PayMakerInformation = RegistrationInfo,
        DeregistrationPage = Deregistration,
        FinishPage = Finish,
        Close = Finish,
        ErrorPage = Error,
        None = Unknown,
        NoStep = Unknown
    }
}
