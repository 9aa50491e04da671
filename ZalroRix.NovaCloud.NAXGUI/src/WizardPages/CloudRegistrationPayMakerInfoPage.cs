/*
 * Validates the installation details entered on this page before moving forward, then loads
 * contact details for the next page. CanLeavePage runs the checks in a fixed order and shows the
 * resulting code through ShowMessageBox. ProcessBeforeLeavePage takes the contact info from the
 * stored registration if one exists, otherwise from PayMakerRegistrationInfo, and hands it to the
 * wizard. If neither source yields contact info, the page reroutes to ErrorPage.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using System;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationPayMakerInfoPage : CloudRegistrationPageBase
    {
        public CloudRegistrationPayMakerInfoPage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.PayMakerInformation;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
            if (moveForward)
            {
                Wizard.CancelEnabled = false;
                Wizard.BackEnabled = true;
            }
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                // Only the first failing check sets the code. For example, an empty Id together
                // with an empty registration code yields RegistrationIdMissing.
                var errorCode = RegistrationErrorCodes.NoError;
                var registrationInfo = Wizard.GetPageRegistrationInfo();
                if (registrationInfo.Id == Guid.Empty)
                {
                    errorCode = RegistrationErrorCodes.RegistrationIdMissing;
                }
                else if (string.IsNullOrEmpty(registrationInfo.RegistrationCode))
                {
                    errorCode = RegistrationErrorCodes.RegistrationCodeMissing;
                }
                else if (string.IsNullOrEmpty(registrationInfo.InstallationName))
                {
                    errorCode = RegistrationErrorCodes.InstallationNameRequired;
                }
                else if (string.IsNullOrEmpty(registrationInfo.Password) ||
                    string.IsNullOrEmpty(registrationInfo.RepeatPassword))
                {
                    errorCode = RegistrationErrorCodes.PasswordRetypeRequired;
                }
                else if (registrationInfo.Password != registrationInfo.RepeatPassword)
                {
                    errorCode = RegistrationErrorCodes.PasswordDoesNotMatch;
                }
                else
                {
                    // The password is decrypted through the service's CryptoService only for the
                    // strength check, and only once both values are present and equal.
                    var decryptedPassword = RegistrationService.CryptoService.Decrypt(registrationInfo.Password);
                    if (!PasswordMeetsSecurtiyRequirement(decryptedPassword))
                    {
                        errorCode = RegistrationErrorCodes.PasswordNotSecure;
                    }
                }
                // ShowMessageBox is called on every forward attempt, even with NoError. Moving
                // forward also needs at least two entries in NextPages.
                Wizard.ShowMessageBox(errorCode);
                return errorCode == RegistrationErrorCodes.NoError && Wizard.NextPages.Count > 1;
            }
            return Wizard.BackPages.Count > 1;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                var contactInfo = ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                {
                    var registration = RegistrationService.GetRegistration();
                    if (registration != null)
                    {
                        return registration.ToContactInfo();
                    }
                    return RegistrationService.PayMakerRegistrationInfo.ToContactInfo();
                });
                // A null result from either source sends the wizard to ErrorPage with
                // RetreivingRegistrationInformationFailed.
                if (contactInfo == null)
                {
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = RegistrationErrorCodes.RetreivingRegistrationInformationFailed;
                    return false;
                }
                Wizard.SetContactInfo(contactInfo, false, false);
            }
            return true;
        }
    }
}
