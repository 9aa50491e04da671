using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalUserData;
using System.Windows.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;

namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Login sequences that run before MainForm: user then client, or client alone.
	/// </summary>
	public class MainFormInitialization
	{
        public static bool SelectUserMandant(bool userMUSTLogin)
        {
            return SelectUserMandant(userMUSTLogin, false);
        }

        /// <summary>
        /// Sequentially Shows Login and Mandator Login Dialog
        /// This method should be called before MainForm is shown
        /// </summary>
        /// <param name="userMUSTLogin">shows Login dialog even if user name is in database</param>
        /// <param name="saveListViewSettings">indicates if data grid sorting and column order should be saved in database</param>
        /// <returns> </returns>
        public static bool SelectUserMandant(bool userMUSTLogin, bool saveListViewSettings, IWin32Window dialogOwner = null)
        {
            // A client that is already open is announced as closing before the dialogs appear, so
            // listeners can save list-view settings.
            if (UserContext.Instance.CurrentMandatorId > 0)
                EventCenter.FireMandatorToBeClosed(saveListViewSettings);

            DialogResult result = LoginClicked(userMUSTLogin, dialogOwner);

            // The cached contracts are cleared and Valnerel is unloaded after both OK and Cancel.
            ValnerelFinancialBusinessFunctions valnerelBussinsFnocs = new ValnerelFinancialBusinessFunctions();
            valnerelBussinsFnocs.RemoveAllCachedContracts();
            valnerelBussinsFnocs.UnloadValnerel();

            return result == DialogResult.OK;
        }

		public static bool SelectMandator()
		{
			return SelectMandator(false);
		}

		/// <summary>
		/// Shows Mandator Login Dialog
		/// This method should be called before MainForm is shown
		/// </summary>
		/// <param name="saveListViewSettings">indicates if data grid sorting and column order should be saved in database</param>
		/// <returns> </returns>
		public static bool SelectMandator(bool saveListViewSettings)
		{
			if (UserContext.Instance.CurrentMandatorId > 0)
				EventCenter.FireMandatorToBeClosed(saveListViewSettings);

			// This form is not disposed after ShowDialog, unlike the ones in LoginClicked.
			var frm = new DlgLoginMandator(false, false);
			frm.PrepareNormalLogin();
			DialogResult result = frm.ShowDialog();
			// On cancel, the VALNEREL cache is left untouched and the method returns false.
			if (result != DialogResult.OK)
				return false;

			ValnerelFinancialBusinessFunctions valnerelBussinsFnocs = new ValnerelFinancialBusinessFunctions();
			valnerelBussinsFnocs.RemoveAllCachedContracts();
			valnerelBussinsFnocs.UnloadValnerel();

			return result == DialogResult.OK;
		}

        /// <summary>
        /// Shows login dialog and if user is valid, shows mandator login form until login is OK or Cancel
        /// </summary>
        /// <returns></returns>
        private static DialogResult LoginClicked(bool userMustLogin, IWin32Window dialogOwner)
		{
			DialogResult result = DialogResult.Cancel;

			// Identity snapshot taken before any dialog, so a cancelled user login restores the
			// previous user.
			var loginUserName = UserContext.Instance.UserName;
			var loginUserId = UserContext.Instance.UserId;
			var loginUserIsAdmin = UserContext.Instance.UserIsAdmin;

			// The loop repeats the user login whenever client selection is cancelled. It only ends
			// on user-login cancel, or on both dialogs returning OK.
			while (true)
			{
                using (var frm = new DlgLoginUser(userMustLogin, true))
                {
                    frm.PrepareNormalLogin();
                    result = frm.ShowDialog(dialogOwner);
                }

				if (result != DialogResult.OK)
				{
					UserContext.Instance.UserName = loginUserName;
					UserContext.Instance.UserId = loginUserId;
					UserContext.Instance.UserIsAdmin = loginUserIsAdmin;

					// LastUser is rewritten with the restored name, so the next start preselects
					// the previous user rather than the one just typed.
					GlobalSettings.WriteProfileString(UserProfileSections.Options, UserProfileKeys.LastUser, loginUserName);
					break;
				}

				DialogResult resultMan;
                using (var frm = new DlgLoginMandator(false, true))
                {
                    frm.PrepareNormalLogin();
                    resultMan = frm.ShowDialog(dialogOwner);
                }

				if (resultMan == DialogResult.OK)
				    break;
			}
			// Only the user-dialog result is returned. It is OK only when client login also
			// succeeded, since a client cancel restarts the loop.
			return result;
		}
	}
}
