/*
 * Collects the registration code and, for the Update type only, uses it to load or recover
 * registration data when moving forward. If a registration is stored, its data plus the typed code
 * is passed to the wizard and navigation continues normally. Otherwise the service recovers the
 * registration from the code and the installation's license key, and on success the page jumps its
 * step to FinishPage. Every failure, including exceptions, maps to an error code and reroutes the
 * page to ErrorPage.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationRegistrationCodePage : CloudRegistrationPageBase
    {
        public CloudRegistrationRegistrationCodePage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.RegistrationCode;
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
                // Moving forward needs a non-empty code and at least two entries in NextPages.
                return !string.IsNullOrEmpty(Wizard.GetPageRegistrationCode()) && Wizard.NextPages.Count > 1;
            }
            return Wizard.BackPages.Count > 1;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            if (moveForward && Wizard.RegistrationType == CloudRegistrationTypes.Update)
            {
                // Starts as the lookup error, so exceptions thrown while reading the stored
                // registration report that code. It switches to RecoverRegistrationFailed before
                // the recovery call, so exceptions from then on report that code instead.
                var errorCode = RegistrationErrorCodes.RetreivingRegistrationInformationFailed;
                try
                {
                    var registrationCode = Wizard.GetPageRegistrationCode();
                    var registrationInfo = ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                    {
                        var registration = RegistrationService.GetRegistration();
                        if (registration != null)
                        {
                            return registration.ToRegistrationInfo();
                        }
                        return null;
                    });
                    if (registrationInfo != null)
                    {
                        // The code typed on this page replaces the one taken from the stored
                        // registration.
                        registrationInfo.RegistrationCode = registrationCode;
                        Wizard.SetRegistrationInfo(registrationInfo, false, false);
                    }
                    else
                    {
                        errorCode = RegistrationErrorCodes.RecoverRegistrationFailed;
                        var returnCode = ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                        {
                            var licenseKey = RegistrationService.PayMakerRegistrationInfo.LicenseKey;
                            return RegistrationService.RecoverRegistrationInfo(registrationCode, licenseKey).Result;
                        });
                        if (returnCode == ReturnCode.Success)
                        {
                            // A successful recovery skips the remaining pages by setting this
                            // page's step to FinishPage.
                            _step = CloudRegistrationWizardSteps.FinishPage;
                            return true;
                        }
                        _step = CloudRegistrationWizardSteps.ErrorPage;
                        Wizard.ErrorCode = errorCode;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is written to the file log at Warning level before the page
                    // reroutes.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File,
                        "CloudRegistrationRegistrationCodePage.ProcessBeforeLeavePage failed", ex);
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = errorCode;
                    return false;
                }
            }
            return true;
        }
    }
}
