/*
 * Builds a registration record from the contact and installation details entered on earlier wizard
 * pages. When moving forward, it sends that record to the registration service, either as a new
 * registration or as a recovery of an existing one. ProcessBeforeLeavePage does the work inside
 * ExecuteBackgroundFunctionWithDeadlockPrevention: it calls GetWizardRegistration to assemble the
 * data and blocks on the service task's Result. A stored registration keeps its Id and
 * CreationDate, so the same record is addressed again. On failure the page switches its own step
 * to ErrorPage and stores an error code on the wizard.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    internal class CloudRegistrationContactInfoPage : CloudRegistrationPageBase
    {
        public CloudRegistrationContactInfoPage(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
            : base(registrationService, wizard)
        {
        }

        protected override void InitStep()
        {
            _step = CloudRegistrationWizardSteps.ContactInformation;
        }

        public override void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep)
        {
            Wizard.CancelEnabled = false;
            Wizard.BackEnabled = true;
        }

        protected override bool CanLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                // Moving forward needs at least two entries left in NextPages, and moving backward
                // needs at least two in BackPages.
                return Wizard.NextPages.Count > 1;
            }
            return Wizard.BackPages.Count > 1;
        }

        protected override bool ProcessBeforeLeavePage(bool moveForward)
        {
            if (moveForward)
            {
                return ExecuteBackgroundFunctionWithDeadlockPrevention(() =>
                {
                    var registration = RegistrationService.GetRegistration();
                    // When a registration is already stored, the freshly built record replaces it
                    // but takes over its Id and CreationDate. The service therefore sees the
                    // existing registration, not the new Guid and current time that
                    // GetWizardRegistration assigns.
                    if (registration != null)
                    {
                        var newRegistration = GetWizardRegistration();
                        newRegistration.CreationDate = registration.CreationDate;
                        newRegistration.Id = registration.Id;
                        registration = newRegistration;
                    }
                    else
                    {
                        registration = GetWizardRegistration();
                    }

                    // Both branches below overwrite these starting values before they are read.
                    var returnCode = ReturnCode.Success;
                    var errorCode = RegistrationErrorCodes.NoError;

                    if (Wizard.RegistrationType == CloudRegistrationTypes.New)
                    {
                        registration.State = RegistrationStates.RegistrationPending;
                        // Result blocks until the service task finishes, and only Success lets the
                        // wizard continue.
                        returnCode = RegistrationService.Register(registration).Result;
                        if (returnCode == ReturnCode.Success)
                        {
                            return true;
                        }
                        errorCode = RegistrationErrorCodes.RegistrationFailed;
                    }
                    else
                    {
                        returnCode = RegistrationService.RecoverRegistrationInfo(registration).Result;
                        if (returnCode == ReturnCode.Success)
                        {
                            return true;
                        }
                        errorCode = RegistrationErrorCodes.RecoverRegistrationFailed;
                    }

                    // A failure reroutes this page to ErrorPage. ToRegistrationErrorCodes converts
                    // the service return code into a wizard error code and receives the
                    // branch-specific code as its second argument.
                    _step = CloudRegistrationWizardSteps.ErrorPage;
                    Wizard.ErrorCode = returnCode.ToRegistrationErrorCodes(errorCode);
                    return false;
                });
            }
            return true;
        }

        /// <summary>
        /// Copies the contact fields and the installation fields (Id, license key, password as the
        /// page holds it, code, installation name) into a new pending registration with a new Guid
        /// and the local current time.
        /// </summary>
        private RegistrationDto GetWizardRegistration()
        {
            var contactInfo = Wizard.GetPageContactInfo();
            var registrationInfo = Wizard.GetPageRegistrationInfo();
            return new RegistrationDto
            {
                Id = Guid.NewGuid(),
                CreationDate = DateTime.Now,
                CompanyName = contactInfo.CompanyName,
                PostalCode = contactInfo.PostalCode,
                City = contactInfo.City,
                Country = contactInfo.Country,
                Street = contactInfo.Street,
                HouseNumber = contactInfo.HouseNumber,
                LastName = contactInfo.LastName,
                FirstName = contactInfo.FirstName,
                Email = contactInfo.Email,
                Phone = contactInfo.Phone,
                PayMakerInstallationId = registrationInfo.Id,
                LicenseKey = registrationInfo.LicenseKey,
                EncryptedPassword = registrationInfo.Password,
                Code = registrationInfo.RegistrationCode,
                PayMakerInstallationName = registrationInfo.InstallationName,
                State = RegistrationStates.RegistrationPending
            };
        }
    }
}
