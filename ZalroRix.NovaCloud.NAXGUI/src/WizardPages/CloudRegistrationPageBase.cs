/*
 * Base class for the cloud registration wizard pages. It checks and keeps the registration service
 * and the wizard, and lets each subclass set its step through InitStep. It also decides which step
 * the wizard shows after a leave request. OnLeavePage asks the subclass's CanLeavePage and then
 * ProcessBeforeLeavePage, and only when both return true does it move a page between the wizard's
 * NextPages and BackPages stacks.
 */
using System;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	internal abstract class CloudRegistrationPageBase : PageBase, ICloudRegistrationWizardPage
	{
		#region Properties
		protected CloudRegistrationWizardSteps _step = CloudRegistrationWizardSteps.NoStep;
		#endregion

		#region Constructor
		protected CloudRegistrationPageBase(ICloudRegistration registrationService, ICloudRegistrationWizard wizard)
		{
			if (registrationService == null)
			{
				throw new ArgumentNullException(nameof(registrationService));
			}

			if (wizard == null)
			{
				throw new ArgumentNullException(nameof(wizard));
			}

			RegistrationService = registrationService;
			Wizard = wizard;
			_thisForm = wizard?.ThisForm;

			// InitStep is called from this constructor, so it runs before the body of the derived
			// constructor.
			InitStep();
		}
		#endregion
		#region Getter/Setter
		protected ICloudRegistration RegistrationService { get; set; }
		protected ICloudRegistrationWizard Wizard { get; set; }

		public CloudRegistrationWizardSteps Step
		{
			get
			{
				return _step;
			}
		}
		#endregion

		#region Methods
		public abstract void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep);

		public CloudRegistrationWizardSteps OnLeavePage(bool moveForward)
		{
			if (!CanLeavePage(moveForward))
			{
				// Returning the current Step keeps the wizard on this page and leaves both stacks
				// untouched.
				return Step;
			}

			if (!ProcessBeforeLeavePage(moveForward))
			{
				return Step;
			}

			// Going forward moves the page popped from NextPages onto BackPages; going back moves
			// the top of BackPages onto NextPages and returns that page's step.
			if (moveForward)
			{
				var currentPage = Wizard.NextPages.Pop();
				Wizard.BackPages.Push(currentPage);

				var nextPage = Wizard.NextPage;
				return nextPage?.Step ?? CloudRegistrationWizardSteps.NoStep;
			}
			else
			{
				var nextPage = Wizard.BackPages.Pop();
				Wizard.NextPages.Push(nextPage);

				return nextPage?.Step ?? CloudRegistrationWizardSteps.NoStep;
			}
		}
		#endregion
	}
}
