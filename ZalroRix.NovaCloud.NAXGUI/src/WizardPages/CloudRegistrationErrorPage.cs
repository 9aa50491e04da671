/*
 * Serves as the terminal page: it shows the wizard's current error code as translated text and
 * allows only Cancel. Both leave checks return false, so once the wizard reaches this page it
 * cannot move forward or back.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationErrorPage : CloudRegistrationPageBase
    {
        public CloudRegistrationErrorPage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.ErrorPage;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
            // The title and description are set only when an error code is present. AfterEnterPage
            // applies the button states again without that condition.
            if (Wizard.ErrorCode != RegistrationErrorCodes.NoError)
            {
                Wizard.CancelEnabled = true;
                Wizard.NextEnabled = false;
                Wizard.BackEnabled = false;
                Wizard.SetPageTitleAndDescription(CloudRegistrationWizardSteps.ErrorPage, TextCodes.Error,
                    Wizard.ErrorCode.GetTranslation());
            }
        }

        public override void AfterEnterPage()
        {
            Wizard.CancelEnabled = true;
            Wizard.NextEnabled = false;
            Wizard.BackEnabled = false;
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            return false;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            return false;
        }
    }
}
