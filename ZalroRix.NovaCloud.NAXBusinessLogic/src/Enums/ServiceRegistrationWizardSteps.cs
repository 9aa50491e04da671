/*
 * Lists the service registration wizard's steps; ToWizardStep casts an int without a range check,
 * so 7 gives an unnamed step.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Enums
{
    public static class ServiceRegistrationWizardStepsExtensions
    {
        public static ServiceRegistrationWizardSteps ToWizardStep(this int i)
        {
            return (ServiceRegistrationWizardSteps)i;
        }
    }

    /// <summary>
    /// CloseWizard and NoStep both equal Unknown (6).
    /// </summary>
    public enum ServiceRegistrationWizardSteps
    {
        Welcome,
        RegistrationType,
        ServiceType,
        RegistrationInfo,
        Finish,
        Error,
        Unknown,

        // The names the service registration wizard (NAXGUI) uses.
        ErrorReporting = Error,
        CloseWizard = Unknown,
        NoStep = Unknown
    }
}
