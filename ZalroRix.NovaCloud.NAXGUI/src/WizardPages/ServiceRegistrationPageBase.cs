/*
 * Base class for the service registration wizard pages, holding the registration service, the
 * wizard and the page's own step. OnLeavePage returns the step the wizard goes to. The subclass's
 * CanLeavePage and ProcessBeforeLeavePage must both return true, or else the current Step is
 * returned. A subclass may change _step inside ProcessBeforeLeavePage, and that new step is what
 * gets returned. Only a real move shifts one entry between the wizard's NextPages and BackPages
 * stacks.
 */
using System;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;

namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
	/// <summary />
	internal abstract class ServiceRegistrationPageBase : PageBase, IServiceRegistrationWizardPage
	{
		#region Properties
		/// <summary />
		protected ServiceRegistrationWizardSteps _step = ServiceRegistrationWizardSteps.NoStep;
		#endregion

		#region Constructor
		/// <summary />
		protected ServiceRegistrationPageBase(IServiceRegistration registrationService, IServiceRegistrationWizard wizard)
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

			// Runs before the derived constructor body; each subclass here only assigns a constant
			// step.
			InitStep();
		}
		#endregion

		#region Getter/Setetr
		/// <summary />
		protected IServiceRegistration RegistrationService { get; set; }

		/// <summary />
		protected IServiceRegistrationWizard Wizard { get; set; }

		/// <inheritdoc />
		public ServiceRegistrationWizardSteps Step
		{
			get
			{
				return _step;
			}
		}
		#endregion

		#region Methods
		/// <inheritdoc />
		public abstract void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep);

		/// <inheritdoc />
		public ServiceRegistrationWizardSteps OnLeavePage(bool moveForward)
		{
			if (!CanLeavePage(moveForward))
			{
				return Step;
			}

			if (!ProcessBeforeLeavePage(moveForward))
			{
				return Step;
			}

			//check if we are on one of the final pages
			if (Step == ServiceRegistrationWizardSteps.Finish || Step == ServiceRegistrationWizardSteps.ErrorReporting)
			{
				return Step;
			}

			if (moveForward)
			{
				var currentPage = Wizard.NextPages.Pop();
				Wizard.BackPages.Push(currentPage);

				var nextPage = Wizard.NextPage;
				return nextPage?.Step ?? ServiceRegistrationWizardSteps.NoStep;
			}
			else
			{
				var nextPage = Wizard.BackPages.Pop();
				Wizard.NextPages.Push(nextPage);

				return nextPage?.Step ?? ServiceRegistrationWizardSteps.NoStep;
			}
		}
		#endregion
	}
}
