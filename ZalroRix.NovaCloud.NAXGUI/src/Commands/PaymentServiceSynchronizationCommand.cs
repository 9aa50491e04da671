namespace ZalroRix.NovaCloud.NAXGUI.Commands
{
    using System;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.NovaCloud.NAXGUI.Forms;
    using Sellaza.Welletro.MakerConnector.Service.DataContracts;

    /// <summary>
    /// Command for the synchronization with the payment service
    /// </summary>
    internal class PaymentServiceSynchronizationCommand : CommandBase
    {
        /// <summary>
        /// Static, so the flag is shared by every instance and lasts until the process ends; once
        /// set, no later Execute can reach the wizard in this run, even after the setting is turned
        /// back on.
        /// </summary>
        private static bool _requiresRestart;

        /// <summary>
        /// Constructs an instance of name PaymentServiceSynchronizationCommand
        /// </summary>
        internal PaymentServiceSynchronizationCommand(IServiceLocator serviceLocator, Control parent)
            : base(serviceLocator, parent)
        {

        }

        /// <inheritDoc />
        public override void Execute()
        {
            // Do not start the synchronization if the "BackupOnExit" setting is turned off
            if (!GlobalSettings.IsAutoCreateBackupOnExitEnabled)
            {
                // If the settings was used and the program was not restarted, require a restart
                //  Otherwise we might end up with a corrupted database
                _requiresRestart = true;

                MessageBox.Show(Strings.RequiresAutoBackupOnProgramClose, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            // Reached only when backup on exit is enabled; a flag set earlier in this run still
            // blocks the wizard until a restart clears it.
            if (_requiresRestart)
            {
                MessageBox.Show(Strings.RequiresRestartOfProgramm, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            try
            {
                // The using block disposes the modal wizard however ShowDialog returns, including
                // when it throws.
                using (SynchronizationWizard synchronizationWizard = new SynchronizationWizard(ServiceLocator, ServiceType.PaymentService))
                {
                    synchronizationWizard.ShowDialog();
                }
            }
            catch (Exception e)
            {
                // Any exception from building or showing the wizard ends here, is logged and shown
                // to the user, and is not rethrown to the caller.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, "PaymentServiceSyncWizard.ShowDialog() failed", e);

                string errorMessage = string.Format(PaymentServiceSyncWizardResource.SynchronizationFailedDetail, e.Message);
                MessageBox.Show(Parent, errorMessage, PaymentServiceSyncWizardResource.PaymentServiceSynchronizeTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
