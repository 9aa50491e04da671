namespace ZalroRix.NovaCloud.NAXGUI.Commands
{
    using System;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core;
    using ZalroRix.NovaCloud.NAXGUI.Interfaces;

    /// <summary>
    /// Base class of all commands
    /// </summary>
    abstract internal class CommandBase : ICommand
    {
        #region Members

        /// <summary>
        /// Get/set the form, that should be the parent of any forms created by this command
        /// </summary>
        protected Control Parent { get; set; }

        /// <summary>
        /// Provides access to the service locator
        /// </summary>
        protected IServiceLocator ServiceLocator { get; set; }

        #endregion

        /// <summary>
        /// CommandBase constructor expecting common parameters
        /// </summary>
        /// <param name="serviceLocator">Service locator to provide access to registered services</param>
        /// <param name="parent">Form, that should be the parent of any forms created by this command</param>
        protected CommandBase(IServiceLocator serviceLocator, Control parent)
        {
            // A null locator fails at construction, so Execute in derived commands can use
            // ServiceLocator without checking it.
            if (serviceLocator == null)
            {
                throw new ArgumentNullException("serviceLocator");
            }

            ServiceLocator = serviceLocator;
            // Parent is not checked and may be null; derived commands pass it as the owner of
            // their error boxes.
            Parent = parent;
        }

        /// <summary>
        /// Derived commands do their whole job here, including showing any dialogs.
        /// </summary>
        abstract public void Execute();
    }
}
