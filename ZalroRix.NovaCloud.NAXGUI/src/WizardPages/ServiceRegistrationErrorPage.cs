using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal class ServiceRegistrationErrorPage : ServiceRegistrationPageBase
	{
		#region Constructor
		/// <summary />
		public ServiceRegistrationErrorPage(IServiceRegistration registrationService, IServiceRegistrationWizard wizard) : base(registrationService, wizard)
		{
		}
		#endregion

		#region Methods
		protected override void InitStep()
		{
			_step = ServiceRegistrationWizardSteps.ErrorReporting;
		}

		/// <inheritdoc />
		public override void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep)
		{
			// Titles are only replaced when an error code is set; otherwise the page keeps what it
			// showed before.
			if (Wizard.ErrorCode != RegistrationErrorCodes.NoError)
			{
				Wizard.CancelEnabled = true;
				Wizard.NextEnabled = false;
				Wizard.BackEnabled = false;

				// The description is the translated text of the wizard's error code.
				Wizard.SetPageTitleAndDescription(ServiceRegistrationWizardSteps.ErrorReporting, TextCodes.Error, Wizard.ErrorCode.GetTranslation());
			}
		}

		/// <inheritdoc />
		public override void AfterEnterPage()
		{
			// Buttons are set again after entering, so only Cancel stays usable whatever
			// BeforeEnterPage did.
			Wizard.CancelEnabled = true;
			Wizard.NextEnabled = false;
			Wizard.BackEnabled = false;
		}

		/// <inheritdoc />
		/// <remarks>This function will always return false, since there is not other page after this one.</remarks>
		protected override bool CanLeavePage(bool moveForward)
		{
			// Error page is terminal: both checks refuse, so OnLeavePage always returns this step.
			return false;
		}

		/// <inheritdoc />
		/// <remarks>This function will always return false, since there is not other page after this one.</remarks>
		protected override bool ProcessBeforeLeavePage(bool moveForward)
		{
			return false;
		}
		#endregion
	}
}
