namespace ZalroRix.NovaCloud.NAXGUI.WizardPages
{
    using System;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core.Extensions;

    /// <summary>
    /// PageBase.
    /// </summary>
    internal abstract class PageBase
    {
        /// <summary>
        /// Form.
        /// </summary>
        protected System.Windows.Forms.Form _thisForm;

        /// <summary>
        /// InitStep.
        /// </summary>
        protected abstract void InitStep();

        /// <summary>
        /// CanLeavePage.
        /// </summary>
        /// <param name="moveForward">Step Next else Step Back.</param>
        /// <returns>eligibility for page changing.</returns>
        protected abstract bool CanLeavePage(bool moveForward);

        /// <summary>
        /// Save, Get Data or whatsoever Operation before leaving allowed page.
        /// </summary>
        /// <param name="moveForward">Step Next else Step Back.</param>
        /// <returns>result of operation.</returns>
        protected abstract bool ProcessBeforeLeavePage(bool moveForward);

        /// <summary>
        /// AfterEnterPage.
        /// </summary>
        public virtual void AfterEnterPage()
        {
        }

        /// <summary>
        /// ExecuteBackgroundFunctionWithDeadlockPrevention.
        /// </summary>
        /// <param name="func"> Function.</param>
        /// <typeparam name="T">Function Return Type.</typeparam>
        /// <returns>Function Return Value.</returns>
        protected T ExecuteBackgroundFunctionWithDeadlockPrevention<T>(Func<T> func)
        {
            // Runs the function without the caller's synchronization context, so blocking on
            // asynchronous work inside it cannot deadlock the UI thread. The form is passed on to
            // the helper.
            return func.ExecuteWithoutSynchronizationContext(true, this._thisForm);
        }

        /// <summary>
        /// Prüft ob ein als Parameter übergebenes Passwort den Sicherheitsanforderungen entspricht.
        /// </summary>
        /// <param name="password">Das zu prüfende Passwort.</param>
        /// <returns>Wahr oder falsch je nachdem ob das Passwort den Sicherheitsanforderungen.</returns>
        protected bool PasswordMeetsSecurtiyRequirement(string password) =>
            string.IsNullOrEmpty(password) || Shared.Core.PasswordPolicy.MeetsPasswordPolicy(password);
    }
}
