/*
 * Ends a successful run by enabling only Cancel, both on entry and again after entry. Leaving is
 * allowed only backward, and ProcessBeforeLeavePage simply approves, even though the Back button
 * is disabled here.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationFinishPage : CloudRegistrationPageBase
    {
        public CloudRegistrationFinishPage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.FinishPage;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
            Wizard.CancelEnabled = true;
            Wizard.NextEnabled = false;
            Wizard.BackEnabled = false;
        }

        public override void AfterEnterPage()
        {
            Wizard.CancelEnabled = true;
            Wizard.NextEnabled = false;
            Wizard.BackEnabled = false;
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            // Returns false for forward, so Next cannot move past this page even if it were
            // enabled.
            return !moveForward;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            return true;
        }
    }
}
