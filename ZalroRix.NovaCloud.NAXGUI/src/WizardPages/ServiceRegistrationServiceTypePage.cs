/*
 * When moving forward, fetches the registration data for the current user, the chosen service type
 * and the registration type, and hands it to the wizard for the following pages. The fetch and its
 * failure message both happen in CanLeavePage; ProcessBeforeLeavePage does nothing.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal class ServiceRegistrationServiceTypePage : ServiceRegistrationPageBase
	{
		#region Constructor
		/// <summary />
		public ServiceRegistrationServiceTypePage(IServiceRegistration registrationService, IServiceRegistrationWizard wizard) : base(registrationService, wizard)
		{
		}
		#endregion

		#region Methods
		protected override void InitStep()
		{
			_step = ServiceRegistrationWizardSteps.ServiceType;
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
				var userId = ZalroRix.Shared.Core.UserContext.Instance.UserId;
				var serviceType = Wizard.ServiceType;
				var registrationType = Wizard.RegistrationType;
				var info = ExecuteBackgroundFunctionWithDeadlockPrevention(() => RegistrationService.GetRegistrationInfo(userId, serviceType, registrationType));
				
				// Data with no PayMaker mandators counts as missing. A deregistration then reports
				// NoServiceRegistrationsFound for a Nova user and NotNovaUser otherwise, and any
				// other registration type reports NoPayMakerMandatorsFound.
				if (info == null || info.PayMakerMandators == null || info.PayMakerMandators.Count == 0)
				{
					RegistrationErrorCodes errorCode = registrationType == RegistrationTypes.Deregister ? (RegistrationService.IsANovaUser(userId) ? RegistrationErrorCodes.NoServiceRegistrationsFound : RegistrationErrorCodes.NotNovaUser) : RegistrationErrorCodes.NoPayMakerMandatorsFound;
					Wizard.ShowMessageBox(errorCode);
					return false;
				}
				else
				{
					// This is the object the registration info page later checks and passes to the
					// service.
					Wizard.ServiceRegistrationInfo = info;
					return true;
				}
			}
			else
			{
				return Wizard.BackPages.Count >= 1;
			}
		}

		/// <inheritdoc />
		protected override bool ProcessBeforeLeavePage(bool moveForward)
		{
			return true;
		}
		#endregion
	}
}
