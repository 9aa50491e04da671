/*
 * Handles the final step of the deregistration path: moving forward sends the stored registration
 * to the service's Deregister call, optionally with a registration code typed on an earlier page.
 * BeforeEnterPage sets the title and buttons only when arriving forward, while AfterEnterPage
 * applies the same button states again on every entry. A failed deregistration switches this
 * page's step to ErrorPage and records DeregistrationFailed.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationDeregistrationPage : CloudRegistrationPageBase
    {
        public CloudRegistrationDeregistrationPage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.DeregistrationPage;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
            if (moveForward)
            {
                Wizard.SetPageTitleAndDescription(Step, TextCodes.Deregister,
                    TextCodes.DeregisterCloudInNextStep);
                Wizard.CancelEnabled = false;
                Wizard.BackEnabled = true;
                Wizard.NextEnabled = true;
            }
        }

        public override void AfterEnterPage()
        {
            Wizard.CancelEnabled = false;
            Wizard.BackEnabled = true;
            Wizard.NextEnabled = true;
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                return Wizard.NextPages.Count > 1;
            }
            // Unlike most of the other pages, moving backward here needs only one entry in
            // BackPages.
            return Wizard.BackPages.Count > 0;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                // The code is read before the background function runs. It is copied onto the
                // stored registration only when non-empty; otherwise the registration's own Code
                // is sent.
                var registrationCode = Wizard.GetPageRegistrationCode();
                return ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                {
                    var registration = RegistrationService.GetRegistration();
                    if (!string.IsNullOrEmpty(registrationCode))
                    {
                        registration.Code = registrationCode;
                    }
                    // Result blocks until the task completes, and any return code other than
                    // Success counts as failure.
                    var returnCode = RegistrationService.Deregister(registration).Result;
                    if (returnCode == ReturnCode.Success)
                    {
                        return true;
                    }
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = RegistrationErrorCodes.DeregistrationFailed;
                    return false;
                });
            }
            return true;
        }
    }
}
