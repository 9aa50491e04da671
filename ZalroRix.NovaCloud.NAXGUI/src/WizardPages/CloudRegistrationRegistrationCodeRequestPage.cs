/*
 * Asks the registration service to send a registration code for the installation's license key
 * when moving forward. For the New type it also loads installation data into the wizard from
 * PayMakerRegistrationInfo. The request and the data load run in separate try blocks so that each
 * failure maps to its own error code, and any failure reroutes the page to ErrorPage.
 * RegistrationCodeRequested limits the request to once per page instance.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationRegistrationCodeRequestPage : CloudRegistrationPageBase
    {
        /// <summary>
        /// Set after a successful request; while true, moving forward again skips both the request
        /// and the New-type data load. The type page creates a new instance each time it is left
        /// forward, which resets this flag.
        /// </summary>
        private bool RegistrationCodeRequested { get; set; }

        public CloudRegistrationRegistrationCodeRequestPage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
            RegistrationCodeRequested = false;
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.RegistrationCodeRequest;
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
                // Moving forward needs at least two entries in NextPages, and moving backward at
                // least two in BackPages.
                return Wizard.NextPages.Count > 1;
            }
            return Wizard.BackPages.Count > 1;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            if (moveForward && !RegistrationCodeRequested)
            {
                try
                {
                    // Result blocks until the request completes. The returned DTO carries both the
                    // service return code and the address the code was sent to.
                    var tokenDTO = ExecuteBackgroundFunctionWithDeadlockPrevention<RegistrationTokenDTO>(() =>
                    {
                        var licenseKey = RegistrationService.PayMakerRegistrationInfo.LicenseKey;
                        return RegistrationService.RequestRegistrationCode(licenseKey).Result;
                    });
                    // A non-Success return code is logged without exception details and reported
                    // as RequestRegistrationCodeFailed, the same code used when the call throws.
                    if (tokenDTO.ReturnCode != ReturnCode.Success)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File,
                            "Request Registration Code failed");
                        _step = CloudRegistrationWizardSteps.ErrorPage;
                        Wizard.ErrorCode = RegistrationErrorCodes.RequestRegistrationCodeFailed;
                        return false;
                    }
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File,
                        string.Format("Registration code has been sent to {0}", tokenDTO.EmailAddress));
                    // The flag is set before the data load below, so a failed load still counts
                    // the code as requested.
                    RegistrationCodeRequested = true;
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File,
                    "Request Registration Code failed", ex);
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = RegistrationErrorCodes.RequestRegistrationCodeFailed;
                    return false;
                }

                try
                {
                    // Only the New type loads data here; the other types load nothing at this
                    // point.
                    if (Wizard.RegistrationType == CloudRegistrationTypes.New)
                    {
                        var info = ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                        {
                            return RegistrationService.PayMakerRegistrationInfo.ToRegistrationInfo();
                        });
                        // A null result is reported as RetreivingRegistrationInformationFailed,
                        // and so is any exception thrown while building it.
                        if (info == null)
                        {
                            _step = CloudRegistrationWizardSteps.ErrorPage;
                            Wizard.ErrorCode = RegistrationErrorCodes.RetreivingRegistrationInformationFailed;
                            return false;
                        }
                        Wizard.SetRegistrationInfo(info, false, false);
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File,
                        "Retrieve registration info failed", ex);
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = RegistrationErrorCodes.RetreivingRegistrationInformationFailed;
                    return false;
                }
            }
            return true;
        }
    }
}
