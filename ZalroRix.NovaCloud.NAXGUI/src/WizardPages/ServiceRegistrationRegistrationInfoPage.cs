/*
 * Checks the data entered for a service registration and, when moving forward, registers or
 * deregisters through the registration service. CanLeavePage checks the fields in
 * Wizard.ServiceRegistrationInfo, passes the result to ShowMessageBox and blocks on the first
 * failure. ProcessBeforeLeavePage then calls the service. On a non-OK reply it switches this
 * page's step to ErrorReporting, so the base OnLeavePage sends the wizard to the error page.
 */
using System;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal class ServiceRegistrationRegistrationInfoPage : ServiceRegistrationPageBase
	{
		#region Constructor
		/// <summary />
		public ServiceRegistrationRegistrationInfoPage(IServiceRegistration registrationService, IServiceRegistrationWizard wizard) : base(registrationService, wizard)
		{
		}
		#endregion

		#region Methods
		protected override void InitStep()
		{
			_step = ServiceRegistrationWizardSteps.RegistrationInfo;
		}

		/// <inheritdoc />
		public override void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep)
		{
		}

		/// <inheritdoc />
		protected override bool CanLeavePage(bool moveForward)
		{
			if (moveForward)
			{
				var errorCode = RegistrationErrorCodes.NoError;
				var info = Wizard.ServiceRegistrationInfo;

				// The checks run in this order and only the first failing one sets errorCode; a
				// user name of "a@" passes the format check, since it only looks for an @
				// anywhere.
				if (string.IsNullOrEmpty(info.SelectedPayMakerMandator))
				{
					errorCode = RegistrationErrorCodes.NoPayMakerMandatorSelected;
				}
				else if (string.IsNullOrEmpty(info.NovaMandatorName))
				{
					errorCode = RegistrationErrorCodes.NoNovaMandatorEntered;
				}
				else if (string.IsNullOrEmpty(info.NovaUserName))
				{
					errorCode = RegistrationErrorCodes.NoNovaUsernameEntered;
				}
				else if (!info.NovaUserName.Contains("@"))
				{
					errorCode = RegistrationErrorCodes.WrongFormatOfNovaUsername;
				}
				else if (string.IsNullOrEmpty(info.Password) || string.IsNullOrEmpty(info.RepeatPassword))
				{
					errorCode = RegistrationErrorCodes.NoPasswordOrRepeatEntered;
				}
				else if (info.Password != info.RepeatPassword)
				{
					errorCode = RegistrationErrorCodes.PasswordAndRepeatNotMatch;
				}
				else if (!PasswordMeetsSecurtiyRequirement(RegistrationService.CryptoService.Decrypt(info.Password)))
				{
					// Only Password goes through CryptoService.Decrypt before the strength check;
					// the equality test above compares both values as they are stored in info.
					errorCode = RegistrationErrorCodes.PasswordNotStrongEnough;
				}

				// Called with NoError as well, whenever every check passes.
				Wizard.ShowMessageBox(errorCode);

				// Moving forward needs valid data and a page left on NextPages; moving back needs
				// only a page on BackPages.
				return errorCode == RegistrationErrorCodes.NoError && Wizard.NextPages.Count >= 1;
			}
			else
			{
				return Wizard.BackPages.Count >= 1;
			}
		}

		/// <inheritdoc />
		protected override bool ProcessBeforeLeavePage(bool moveForward)
		{

			if (moveForward)
			{
				var userId = ZalroRix.Shared.Core.UserContext.Instance.UserId;
				var serviceType = Wizard.ServiceType;
				var registrationType = Wizard.RegistrationType;
				var info = Wizard.ServiceRegistrationInfo;

				if (registrationType == RegistrationTypes.Register)
				{
					// A failed Register always reports RegistrationFailed, whereas a failed
					// Deregister maps the service's ReturnCode through ToRegistrationErrorCodes
					// with RegistrationFailed as the second argument.
					var response = ExecuteBackgroundFunctionWithDeadlockPrevention(() => RegistrationService.Register(userId, serviceType, info).Result);
					
					if (response != ReturnCode.OK)
					{
						// Returning false makes OnLeavePage return Step, which is now
						// ErrorReporting, without moving anything between the page stacks.
						_step = ServiceRegistrationWizardSteps.ErrorReporting;
						Wizard.ErrorCode = RegistrationErrorCodes.RegistrationFailed;
						return false;
					}
				}
				else if (registrationType == RegistrationTypes.Deregister)
				{
					var response = ExecuteBackgroundFunctionWithDeadlockPrevention(() => RegistrationService.Deregister(userId, serviceType, info).Result);

					if (response != ReturnCode.OK)
					{
						_step = ServiceRegistrationWizardSteps.ErrorReporting;
						Wizard.ErrorCode = response.ToRegistrationErrorCodes(RegistrationErrorCodes.RegistrationFailed);
						return false;
					}
				}
			}

			// Any other registration type, and every backward move, goes on without calling the
			// service.
			return true;
		}
		#endregion
	}
}
