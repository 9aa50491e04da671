namespace ZalroRix.NovaCloud.NAXGUI.Commands
{
    using System;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
    using ZalroRix.NovaCloud.NAXGUI.Forms;

    /// <summary>
    /// Command to register applications at the NovaCloud
    /// </summary>
    internal class NovaCloudRegistrationCommand : CommandBase
    {
        /// <summary>
        /// NovaCloudRegistrationCommand Constructor
        /// </summary>
        /// <param name="serviceLocator">Service locator to provide access to registered services</param>
        /// <param name="parent">Form, that should be the parent of any forms created by this command</param>
        internal NovaCloudRegistrationCommand(IServiceLocator serviceLocator, Control parent)
            : base(serviceLocator, parent)
        {
        }

        /// <summary>
        /// Starts the registration wizard for the NovaCloud where the user can perform a prepared registration.
        /// </summary>
        public override void Execute()
        {
            try
            {
                // Resolve runs inside the try, so a failure to resolve ICloudRegistration is
                // logged and shown like a wizard failure.
                using (CloudRegistrationWizard registrationWizard = new CloudRegistrationWizard(ServiceLocator.Resolve<ICloudRegistration>()))
                {
                    // The dialog result is ignored; cancelling and finishing the wizard look the
                    // same to this command.
                    registrationWizard.ShowDialog();
                }
            }
            catch (Exception e)
            {
                // Exceptions are caught, logged and shown, never rethrown, so callers of Execute
                // see no failure.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, "NovaCloudRegistrationCommand.Execute() failed", e);

                // The exception message fills the placeholder in the resource format string.
                string errorMessage = string.Format(CloudRegistrationWizardResource.RegistrationFailedDetail, e.Message);
                MessageBox.Show(Parent, errorMessage, CloudRegistrationWizardResource.NovaCloudRegistrationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
        }
    }
}
