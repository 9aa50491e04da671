/*
 * Prepares migration base data at startup, but only for products that pass the IsClubMaker check.
 * The singleton's constructor removes the migrated database folder and runs a loading dialog, and
 * the dialog's completion writes base data into the local migration database. If no base data
 * object was available, a flag makes the welcome screen report a fetch error once after it is
 * confirmed.
 */
using ZalroRix.Shared.Core;
using System;
using System.Windows.Forms;
using SELLAZA.ZaldaZo.Forms;

namespace SELLAZA.ZaldaZo
{
    public class LanrelorBootstrap
    {
        private bool showMessage;
        LoadingDialog loadingDlg;
        private static LanrelorBootstrap _instance;

        public static LanrelorBootstrap Instance
        {
            get {
                if (_instance == null)
                {
                    _instance = new LanrelorBootstrap();
                }
                return _instance; }
        }

        public LanrelorBootstrap()
        {
            if (Utilities.Instance.IsClubMaker)
            {
                DataMigration.Utils.DbUpdater.RemoveMigratedDBFolder();

                //show loading dialog
                loadingDlg = new LoadingDialog("Please wait until your data is loaded...");
                // The handler is attached before LoadModel runs, so the completion event has a
                // subscriber whenever it is raised.
                loadingDlg.LoadingCompleted += LoadingDlg_LoadingCompleted;
                loadingDlg.LoadModel();
            }
        }

        private void LoadingDlg_LoadingCompleted(object sender, EventArgs e)
        {
            WriteFGBaseData();
        }

        public static void ShowLanrelorWelcomeScreenuIfNeverShownBefore()
        {
            //show welcome screen, if it wasn't shown before. Show it only once before call module main dialog
            if (Utilities.Instance.IsClubMaker)
            {
                // Reading Instance here builds the bootstrap, and with it the loading dialog, if
                // that has not happened yet.
                using (var dlgWelcome = new DlgWelcomeV5Lanrelor(Instance.loadingDlg))
                {
                    if (dlgWelcome.ShowIfNeverShownBefore())
                    {
                        // The fetch error appears only after an OK result, and only once, because
                        // showMessage is cleared before the box is shown.
                        if (dlgWelcome.ShowDialog() == DialogResult.OK && Instance.showMessage)
                        {
                            Instance.showMessage = false;
                            MessageBox.Show("Couldn't fetch data, check your internet connection and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write checked Lanrelor data, if user has fin and contact me migration module.
        /// </summary>
        void WriteFGBaseData()
        {
            var baseDataStored = Utilities.Instance.IsBaseDataStored;

            var status = LanrelorApp.Instance.CheckFGCurrentContactMeStatus();

            // For example, status 2 gives 0 and status 3 or higher gives 1; the method returns
            // early only for 1 with data already stored.
            int startupTest = status < FGStatuses.ContactMeDone ? 0 : 1;

            if ((startupTest == 1) && baseDataStored)
            {
                UserContext.Instance.LanrelorBaseDataStored = baseDataStored;
                return;
            }

            var data = UserContext.Instance.LanrelorBaseDataObject;
            if (data != null)
            {
                // Only None and Virgin get a full customer and mandator write, and a failed write
                // leaves the stored flag false. Any status of 2 or higher only rechecks mandators
                // and marks the data stored.
                if (status == FGStatuses.None || status == FGStatuses.Virgin)
                {
                    if (LanrelorApp.Instance.DbBroker.WriteLanrelorBaseData(data))
                    {
                        Utilities.Instance.IsBaseDataStored =  true;
                        baseDataStored = true;
                    }
                }
                else
                {
                    //clubmaker, cm/fin modules installed, its only neccessary to check mandators
                    LanrelorApp.Instance.DbBroker.CheckMandators();
                    Utilities.Instance.IsBaseDataStored = true;
                    baseDataStored = true;
                }
            }
            else
            {
                // With no base data object, nothing is written, and the welcome screen will show
                // the fetch error.
                showMessage = true;
            }

           // Mirrors the outcome into the user context on every path that reaches this point.
           UserContext.Instance.LanrelorBaseDataStored = baseDataStored;
        }
    }
}
