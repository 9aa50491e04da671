/*
 * Handles the page where the kind of registration is chosen. On entry, the Deregister choice is
 * enabled according to RegistrationService.HasServiceRegistration. Leaving the page with
 * RecoverAll chosen runs the recovery at once instead of going through the later pages.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal class ServiceRegistrationRegistrationTypePage : ServiceRegistrationPageBase
	{
		#region Constructor
		/// <summary />
		public ServiceRegistrationRegistrationTypePage(IServiceRegistration registrationService, IServiceRegistrationWizard wizard) : base(registrationService, wizard)
		{
		}
		#endregion

		#region Methods
		protected override void InitStep()
		{
			_step = ServiceRegistrationWizardSteps.RegistrationType;
		}

		/// <inheritdoc />
		public override void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep)
		{
			Wizard.EnableServiceReigstrationType(RegistrationTypes.Deregister, RegistrationService.HasServiceRegistration);
		}

		/// <inheritdoc />
		protected override bool CanLeavePage(bool moveForward)
		{
			if (moveForward)
			{
				//we only need at least one page ahead of this one, because that one will NEVER be skipped
				return Wizard.NextPages.Count >= 1;
			}
			else
			{
				return Wizard.BackPages.Count >= 1;
			}
		}

		/// <inheritdoc />
		protected override bool ProcessBeforeLeavePage(bool moveForward)
		{
			if (Wizard.RegistrationType == RegistrationTypes.RecoverAll)
			{
				// The check looks only at RegistrationType, not at moveForward, so recovery runs
				// in either direction.
				var response = ExecuteBackgroundFunctionWithDeadlockPrevention(() => RegistrationService.RecoverAllServiceRegistrations(ReturnCode.OKCommit).Result);
				if (response == ReturnCode.OK)
				{
					// With _step set to Finish, OnLeavePage reaches its final-page check and
					// returns Finish without shifting the stacks, skipping the pages in between.
					_step = ServiceRegistrationWizardSteps.Finish;
					return true;
				}
				else
				{
					// Returning false makes OnLeavePage return ErrorReporting, with the error code
					// mapped from the service's reply and RecoverAllFailed passed as the second
					// argument.
					_step = ServiceRegistrationWizardSteps.ErrorReporting;
					Wizard.ErrorCode = response.ToRegistrationErrorCodes(RegistrationErrorCodes.RecoverAllFailed);
					return false;
				}
			}

			return true;
		}
		#endregion
	}
}
