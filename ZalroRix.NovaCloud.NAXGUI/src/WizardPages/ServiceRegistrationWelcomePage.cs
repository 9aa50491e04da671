/*
 * First page of the service registration wizard: it has nothing to set up and can only be left
 * forward.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal class ServiceRegistrationWelcomePage : ServiceRegistrationPageBase
	{
		#region Constructor
		/// <summary />
		public ServiceRegistrationWelcomePage(IServiceRegistration registrationService, IServiceRegistrationWizard wizard) : base(registrationService, wizard)
		{
		}
		#endregion

		#region Methods 
		protected override void InitStep()
		{
			_step = ServiceRegistrationWizardSteps.Welcome;
		}

		/// <inheritdoc />
		public override void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep)
		{
			//Nothing to initialize
		}

		/// <inheritdoc />
		protected override bool CanLeavePage(bool moveForward)
		{
			// Going back is refused, so OnLeavePage returns Welcome and the stacks stay unchanged.
			// ProcessBeforeLeavePage returns moveForward, which is true whenever it is reached.
			return moveForward;
		}

		/// <inheritdoc />
		protected override bool ProcessBeforeLeavePage(bool moveForward)
		{
			//Nothing to process
			return moveForward;
		}
		#endregion
	}
}
