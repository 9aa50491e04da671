using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal class ServiceRegistrationFinishPage : ServiceRegistrationPageBase
	{
		#region Constructor
		/// <summary />
		public ServiceRegistrationFinishPage(IServiceRegistration registrationService, IServiceRegistrationWizard wizard) : base(registrationService, wizard)
		{
		}
		#endregion

		#region Methods
		protected override void InitStep()
		{
			_step = ServiceRegistrationWizardSteps.Finish;
		}

		/// <inheritdoc />
		public override void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep)
		{
			Wizard.CancelEnabled = true;
			Wizard.NextEnabled = false;
			Wizard.BackEnabled = false;

			// Success text gets the translated service type and its app name as format arguments 0
			// and 1.
			Wizard.SetPageTitleAndDescription(ServiceRegistrationWizardSteps.Finish, Strings.ServiceRegistrationSuccessTitle, string.Format(Strings.ServiceRegistrationSuccessDetail, Wizard.ServiceType.GetTranslation(), Wizard.ServiceType.GetAppName()));
		}

		/// <inheritdoc />
		public override void AfterEnterPage()
		{
			// Buttons are set again after entering, so only Cancel stays usable.
			Wizard.CancelEnabled = true;
			Wizard.NextEnabled = false;
			Wizard.BackEnabled = false;
		}

		/// <inheritdoc />
		/// <remarks>This function returns true only when moving backwards, because in this last page it's possible to move only backwards.</remarks>
		protected override bool CanLeavePage(bool moveForward)
		{
			// Leaving is allowed backwards only; the base class still returns Finish for final
			// pages.
			return !moveForward;
		}

		/// <inheritdoc />
		/// <remarks>This function always returns true since it's not needed to process anything.</remarks>
		protected override bool ProcessBeforeLeavePage(bool moveForward)
		{
			return true;
		}
		#endregion
	}
}
