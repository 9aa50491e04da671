/*
 * Serves as the opening page, which can only be left forward; on leaving it picks an initial
 * registration type from the stored registration. A stored registration in RegistrationSucceeded
 * state leads to Deregister, any other stored state to Update, and no stored registration to New.
 * The type page later overwrites this choice with the selection made on that page.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXDatabase.Enums;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationWelcomePage : CloudRegistrationPageBase
    {
        public CloudRegistrationWelcomePage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.Welcome;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            // Moving backward is always refused here.
            return moveForward;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                var registration = RegistrationService.GetRegistration();
                if (registration != null)
                {
                    if (registration.State == RegistrationStates.RegistrationSucceeded)
                    {
                        Wizard.RegistrationType = CloudRegistrationTypes.Deregister;
                    }
                    else
                    {
                        Wizard.RegistrationType = CloudRegistrationTypes.Update;
                    }
                }
                else
                {
                    Wizard.RegistrationType = CloudRegistrationTypes.New;
                }
                return true;
            }
            // Reached only when moving backward, so this returns false.
            return moveForward;
        }
    }
}
