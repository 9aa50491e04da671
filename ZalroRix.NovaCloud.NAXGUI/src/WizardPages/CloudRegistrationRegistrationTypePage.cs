/*
 * Reads the registration type chosen on this page, rebuilds the wizard's queue of upcoming pages
 * for that type, and checks that an email address is available before moving forward.
 * SetupWizardPages clears NextPages and PageLookup, pushes fresh page instances for the chosen
 * path, pushes this page, and adds the previous page back into PageLookup. ProcessBeforeLeavePage
 * calls it before checking the direction, and it does nothing when moving backward. A missing
 * email address reroutes the page to ErrorPage.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationRegistrationTypePage : CloudRegistrationPageBase
    {
        public CloudRegistrationRegistrationTypePage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.RegistrationType;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                // This page accepts a single entry in either list, whereas most other pages need
                // more than one.
                return Wizard.NextPages.Count >= 1;
            }
            return Wizard.BackPages.Count >= 1;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            SetupWizardPages(moveForward);
            if (moveForward)
            {
                var email = ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                {
                    // A null PayMakerRegistrationInfo yields an empty string, which is handled the
                    // same way as an empty address.
                    return RegistrationService.PayMakerRegistrationInfo != null
                    ? RegistrationService.PayMakerRegistrationInfo.Email
                    : string.Empty;
                });
                if (string.IsNullOrEmpty(email))
                {
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = RegistrationErrorCodes.EmailAddressNotAvailable;
                    return false;
                }
                // The email is handed to the wizard only once it is known to be non-empty.
                Wizard.SetWebShopEmailAddress(email, false, false);
                return true;
            }
            return true;
        }

        private void SetupWizardPages(bool moveForward)
        {
            if (moveForward)
            {
                // The selection on this page overwrites whatever RegistrationType the welcome page
                // derived from the stored registration.
                Wizard.RegistrationType = Wizard.GetPageRegistrationType();
                Wizard.NextPages.Clear();
                Wizard.PageLookup.Clear();

                // Every path pushes the error and finish pages first. After them, New pushes
                // contact info, installation info, then code request; Deregister pushes
                // deregistration, code entry, then code request.
                if (Wizard.RegistrationType == CloudRegistrationTypes.New)
                {
                    Wizard.PushToNextPages(new CloudRegistrationErrorPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationFinishPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationContactInfoPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationPayMakerInfoPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationRegistrationCodeRequestPage(RegistrationService, Wizard));
                }
                else if (Wizard.RegistrationType == CloudRegistrationTypes.Deregister)
                {
                    Wizard.PushToNextPages(new CloudRegistrationErrorPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationFinishPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationDeregistrationPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationRegistrationCodePage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationRegistrationCodeRequestPage(RegistrationService, Wizard));
                }
                else
                {
                    Wizard.PushToNextPages(new CloudRegistrationErrorPage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationFinishPage(RegistrationService, Wizard));
                    // For Update, the contact and installation pages are pushed only when a
                    // registration is stored. Otherwise only code entry and code request follow
                    // the finish page.
                    if (RegistrationService.GetRegistration() != null)
                    {
                        Wizard.PushToNextPages(new CloudRegistrationContactInfoPage(RegistrationService, Wizard));
                        Wizard.PushToNextPages(new CloudRegistrationPayMakerInfoPage(RegistrationService, Wizard));                        
                    }
                    Wizard.PushToNextPages(new CloudRegistrationRegistrationCodePage(RegistrationService, Wizard));
                    Wizard.PushToNextPages(new CloudRegistrationRegistrationCodeRequestPage(RegistrationService, Wizard));
                }
                // This page is pushed last, and the previous page is put back into the cleared
                // PageLookup under its step.
                Wizard.PushToNextPages(this);
                if (Wizard.PreviousPage != null)
                {
                    Wizard.PageLookup[Wizard.PreviousPage.Step] = Wizard.PreviousPage;
                }
            }
        }
    }
}
