/*
 * Moves an old data set into this program's database and shows progress while doing so. The data
 * comes either from installed data folders or from a backup zip. With no zip path the import
 * starts when the form is shown. With a zip path, Load starts a BackgroundWorker chain that
 * extracts the backup and two nested zips into the temp data folder, and the last completion step
 * starts the same import from there. The import reads each mandant from Mandant.mdb, creates a
 * mandator for it, makes it current in UserContext and pulls its payments and base data, then maps
 * old accounts onto mandators and imports their transactions. The processing flag blocks closing
 * while work runs.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.PayMaker32Interface;
using SELLAZA.CoreLib;
using Ionic.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DocHandlerInterface;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgMigratePayMaker32 : DlgParent
    {
        /// <summary>
        /// Read by the caller after the dialog closes. It ends true only when migration finished, a
        /// current mandator exists, the CreateCreditContract permission is granted and the user
        /// answers Yes to the contract question.
        /// </summary>
        public bool CreateNewContract { get; private set; }

        /// <summary>
        /// True while an import or the unzip chain runs; FormClosing cancels close requests while
        /// it is set, so the exit paths clear it before calling Close.
        /// </summary>
        bool processing;
        /// <summary>
        /// Path of the Mandant.mdb read by WinPayMandantImport; set in Load to the installed common
        /// data folder or to the extracted backup's Common folder.
        /// </summary>
        string mandantPath;
        /// <summary>
        /// Root of the old user data (profile settings, .dbf files and account transactions):
        /// either the installed user data path or the extracted backup's User folder.
        /// </summary>
        string mandantRootPath;
        /// <summary>
        /// Empty when built with the product constructor; a non-empty value switches Load and Shown
        /// to the backup-import path.
        /// </summary>
        readonly string zipPath = string.Empty;
        DlgWaitWindow wndWait;
        /// <summary>
        /// Position in the unzip chain: 0 extracts the backup itself, 1 the nested common-data zip,
        /// 2 the nested user-data zip, and any later completion starts the import. It also selects
        /// PrepareTempDirectory's branch and the step number in the wait window.
        /// </summary>
        int unzipStep;

        /// <summary>
        /// Compared with each old account's clearing number and bank name; a match makes
        /// MigrateAccountTransactions skip that account with a message. The list is also handed to
        /// the account-mapping dialog.
        /// </summary>
        readonly string[] accountMigrationNotSupported = new string[] { "8307", "HBLE" };

        #region Standard-Implementation

        /// <summary>
        /// Used to migrate installed data; zipPath stays empty. A null or empty product name keeps
        /// the designer text, and a null icon keeps the designer image.
        /// </summary>
        public DlgMigratePayMaker32(bool showInTaskbar, string productName, Image productIcon)
        {
            InitializeComponent();
            CreateNewContract = false;
            ShowInTaskbar = showInTaskbar;
            if (!string.IsNullOrEmpty(productName))
            {
                lblProductName.Text = productName;
            }
            if (productIcon != null)
            {
                pictureBox1.Image = productIcon;
                // The icon is centred only when it is smaller than the picture box in both width
                // and height; otherwise the designer size mode applies.
                if (productIcon.Width < pictureBox1.Width && productIcon.Height < pictureBox1.Height)
                {
                    pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
                }
            }
            // Subscribes to a static event, so the handler stays registered beyond this form
            // unless FormClosing removes it.
            EventCenter.AskForAccessPassword += EventCenter_AskForAccessPassword;
        }

        /// <summary>
        /// Used to import a backup zip, which is extracted to the temp data folder before migration
        /// starts.
        /// </summary>
        public DlgMigratePayMaker32(bool showInTaskbar, string zipPath)
        {
            this.InitializeComponent();
            CreateNewContract = false;
            ShowInTaskbar = showInTaskbar;
            this.zipPath = zipPath;
            pictureBox1.Image = Images.save;
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            lblProductName.Text = Strings.ImportBackup;
            // The check comes after InitializeComponent but before the static subscription, so a
            // rejected path leaves no handler registered on EventCenter.
            if (string.IsNullOrEmpty(zipPath)) 
                throw new ArgumentException("Invalid Zip-Path", "zipPath");
            EventCenter.AskForAccessPassword += EventCenter_AskForAccessPassword;
        }

        /// <summary>
        /// Answers a password request raised through EventCenter with a modal dialog for destPath;
        /// returns false and leaves password untouched unless the user confirms with OK.
        /// </summary>
        bool EventCenter_AskForAccessPassword(string destPath, bool showError, ref string password)
        {
            using (DlgAskForAccessPassword dlg = new DlgAskForAccessPassword(destPath, showError))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                password = dlg.Password;
                return true;
            }
        }

        /// <summary>
        /// Sets icon and panel colours, then picks the data source: installed data paths when
        /// zipPath is empty, otherwise it prepares the temp folder and starts the first unzip step
        /// in the background.
        /// </summary>
        private void DlgMigratePayMaker32Question_Load(object sender, EventArgs e)
        {
            this.Icon = UserContext.Instance.ProgramIcon;
            this.customPanel.BackColor = Color.White;
            this.customPanel.BackColor2 = ColorSettings.GlobalPanelBackColor;

            if (string.IsNullOrEmpty(zipPath))
            {                
                // Installed-data case; the import itself starts later from the Shown handler.
                this.mandantPath = Path.Combine(PayMaker32Tools.GetCommonDataPath(), "Mandant\\Mandant.mdb");
                this.mandantRootPath = PayMaker32Tools.GetUserDataPath();
            }
            else
            {
                this.lblContentTitle.Text = this.Text;
                ZipInfo zInfo = new ZipInfo();
                zInfo.zipFile = zipPath;
                // All three extraction steps write below this temp path, so mandantPath and
                // mandantRootPath set below point into what the chain will produce.
                string baseTempPath = UserContext.Instance.GetPreparedTempDataPath();
                zInfo.unzipPath = baseTempPath;
                // Must be 0 before PrepareTempDirectory so that it deletes nested zips left from
                // an earlier import instead of emptying a folder.
                this.unzipStep = 0;
                // On failure PrepareTempDirectory has already shown the error; processing is still
                // false here, so this close request goes through.
                if (!PrepareTempDirectory(zInfo))
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }
                // String168 gets the one-based step number, so the first extraction shows 1 and
                // the completion handler later shows 2 and 3.
                wndWait = new DlgWaitWindow(string.Format(Strings.String168, this.unzipStep + 1), true, false, null);
                wndWait.Show();
                // will be opened in after bgw_RunWorkerCompleted
                this.mandantPath = Path.Combine(baseTempPath, "Common\\Mandant\\Mandant.mdb");
                this.mandantRootPath = Path.Combine(baseTempPath, "User");

                // Set before the worker starts so the user cannot close the form while extraction
                // runs.
                this.processing = true;
                bgwUnzip.RunWorkerAsync(zInfo);
            }
        }

        private bool ValidateVersion(bool version14plus, bool version16plus)
        {
            bool retVal = true;

            if (version14plus && !UserContext.Instance.IsEnabled(Feature.MigrateWinPayPM14))
            {
                DlgMigratePayMaker32PM14License dlgLicense = new DlgMigratePayMaker32PM14License();
                dlgLicense.ShowDialog(this);
                DialogResult = DialogResult.Cancel;
                Close();
                retVal = false;
            }

            if (!version16plus && !version14plus)
            {
                MessageBox.Show(this, Strings.MigratePayMaker32UnsupportedVersion, null, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.Cancel;
                Close();
            }
            return retVal;
        }

        /// <summary>
        /// For a backup import the unzip completion handler starts the migration instead, once all
        /// three extraction steps have finished.
        /// </summary>
        private void DlgMigratePayMaker32_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(zipPath))
                return;
            StartImportDataDir();
        }

        /// <summary>
        /// Runs the whole migration on the UI thread, pumping messages with Application.DoEvents so
        /// progress stays visible. The order matters. Mandants and their payment data come first.
        /// Account transactions follow and rely on the mandators created and passwords gathered in
        /// the first part. Then the feedback dialog and the contract question close the run.
        /// </summary>
        private void StartImportDataDir()
        {
            this.processing = true;
            // The edition dialogs are informational only; after any of them the migration
            // continues.
            var InstalledPayMaker = Netbanking32Tools.Netbanking32InstalldNeedToShowEditionInfo();
            switch (InstalledPayMaker)
            {
                case Netbanking32Tools.EditionInstalled.PayMaker32AndCLXNB:
                    DlgMigratePayMaker32EditionInfo dlgMigrateInfoPMandCLXNB = new DlgMigratePayMaker32EditionInfo(DlgMigratePayMaker32EditionInfo.ImportNotSupportedFor.PM32andCLXPM);
                    dlgMigrateInfoPMandCLXNB.ShowDialog();
                    break;
                case Netbanking32Tools.EditionInstalled.OtherSELLAZAInstalled:
                    DlgMigratePayMaker32EditionInfo dlgMigrateInfo = new DlgMigratePayMaker32EditionInfo(DlgMigratePayMaker32EditionInfo.ImportNotSupportedFor.OtherCLXNB);
                    dlgMigrateInfo.ShowDialog();
                    break;
                case Netbanking32Tools.EditionInstalled.OtherProdukte:
                    DlgMigratePayMaker32EditionInfo dlgMigrateInfoProdukte = new DlgMigratePayMaker32EditionInfo(DlgMigratePayMaker32EditionInfo.ImportNotSupportedFor.DiffrentProd);
                    dlgMigrateInfoProdukte.ShowDialog();
                    break;
            }

            // Maps each new mandator id to the oldMandator value returned by ImportMandant;
            // MigrateAccountTransactions uses these entries as mandator passwords before asking
            // the database.
            Dictionary<int, string> dicMandatorPassword = new Dictionary<int, string>();

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, Strings.StartDataMigration);
            bool readNext = true;
            string oldMandator = null;
            string newMandator = null;
            int modifiedAccountId = 0;
            int newMandatorNr = 0;
            string msg = null;
            // readNext is cleared at the end of the body, so the body runs once.
            while (readNext)
            {
                // Collects one feedback row per mandant for DlgMigratePayMaker32Feedback; when
                // ReadMandanten fails the table stays empty and the dialog still opens.
                DataTable feedbackTable = PayMaker32Tools.CreateMigrationFeedbackTable();
                WinPayMandantImport impMandant = new WinPayMandantImport(this.mandantPath);
                // ReadMandanten and ImportMandant may raise this event to ask the user for a
                // mandant password.
                impMandant.WinPayMandantImportPassword += impMandant_WinPayMandantImportPassword;
                if (impMandant.ReadMandanten())
                {
                    lblFeedback1.Visible = true;
                    progressBar1.Visible = true;
                    lblFeedback2.Visible = true;
                    progressBar2.Visible = true;

                    // The default user becomes owner of each migrated mandator when its id is
                    // above zero.
                    int migratePM32UserId = User.GetDefaultUserId();

                    int migratedMandators = 0;
                    int percDoneStep1 = 0;
                    WinPayPaymentImport import = new WinPayPaymentImport(this.mandantRootPath);
                    import.WinPayPaymentImportProgress += import_WinPayPaymentImportProgress;
                    import.WinPayPaymentImportAddDebitAccount += import_WinPayPaymentImportAddDebitAccount;
                    // Mandant, payment, base data and account transaction imports run only when
                    // the old database opens.
                    if (import.InitDBase() == PayMaker32InterfaceError.OK)
                    {
                        // The old program's last used mandant number; the matching mandant's new
                        // name is later written to this program's LastMandant setting.
                        string lastMandantNumber = PayMaker32Tools.GetWinPayProfileString("Options", "LastMandant", string.Empty, mandantRootPath);
                        bool askMandator = true;
                        // One extra unit keeps bar 1 below 100 until the account step sets it:
                        // with 3 mandants the count is 4, so the bar shows 25, 50 and 75 percent.
                        double overallCount = impMandant.dsMandant.Tables[0].Rows.Count + 1;
                        foreach (DataRow row in impMandant.dsMandant.Tables[0].Rows)
                        {
                            try
                            {
                                // Reset for each mandant. It stays 0 when nothing was created,
                                // becomes Migrated on success and Warning when any import step
                                // ignored records, and is stored in the Status column.
                                migratedMandators = 0;
                                percDoneStep1++;
                                progressBar1.Value = (int)((percDoneStep1 * 100) / overallCount);

                                lblFeedback1.Text = string.Format(Strings.String92, row["ADRESSE1"].ToString());
                                SetFeedback(Strings.String99);
                                // Once the user clears AskAgain, later mandants are imported
                                // without the question.
                                if (askMandator)
                                {
                                    DlgPayMaker32Mandator dlgMandator = new DlgPayMaker32Mandator(row["ADRESSE1"].ToString())
                                    {
                                        Owner = this
                                    };
                                    // A declined mandant gets a feedback row with status 0 and is
                                    // skipped; the progress count has already advanced for it.
                                    if (dlgMandator.ShowDialog() != DialogResult.OK)
                                    {
                                        DataRow newRow = feedbackTable.NewRow();
                                        newRow["MandOld"] = row["ADRESSE1"].ToString();
                                        newRow["MandNew"] = string.Empty;
                                        newRow["Remarks"] = Strings.String100;
                                        newRow["Status"] = migratedMandators;
                                        feedbackTable.Rows.Add(newRow);
                                        continue;
                                    }

                                    askMandator = dlgMandator.AskAgain;
                                }

                                Application.DoEvents();
                                // modifiedAccountId receives the id of the created mandator, used
                                // below as the current mandator id; 0 means nothing was created
                                // and only the state text is recorded.
                                PayMaker32ImportState state = impMandant.ImportMandant(this, row, mandantRootPath, out modifiedAccountId, out newMandator, out oldMandator, out newMandatorNr, out msg);
                                DataRow feedbackRow = feedbackTable.NewRow();
                                feedbackRow["MandOld"] = row["ADRESSE1"].ToString();
                                feedbackRow["MandNew"] = msg;
                                feedbackRow["Remarks"] = StateToString(state);

                                // All further steps for this mandant run only when a mandator was
                                // created.
                                if (modifiedAccountId > 0)
                                {
                                    dicMandatorPassword.Add(modifiedAccountId, oldMandator);
                                    migratedMandators = (int)MigrationStatus.Migrated;
                                    if (migratePM32UserId > 0)
                                    {
                                        MandatorUser.SaveMandatorUser(modifiedAccountId, migratePM32UserId);
                                    }
                                    // Full permissions for the default user are granted only when
                                    // the GrantUserPermissions setting is on.
                                    if(GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "GrantUserPermissions", Defaults.DefaultgrantPermissions, null, false))
                                    {
                                        MandatorUserPermission.SetAllPermissions(modifiedAccountId, migratePM32UserId);
                                    }        

                                    // Makes the new mandator current; later steps such as
                                    // RemoveOldCMInfo read this id. The mandator path is
                                    // UserDataPath plus Mand and the number padded to three
                                    // digits, so number 7 gives Mand007\.
                                    UserContext.Instance.CurrentMandatorNumber = newMandatorNr;
                                    UserContext.Instance.CurrentMandatorId = modifiedAccountId;
                                    UserContext.Instance.CurrentMandatorPath = string.Format(
                                        "{0}Mand{1:000}\\", UserContext.Instance.UserDataPath,
                                        UserContext.Instance.CurrentMandatorNumber);
                                    UserContext.Instance.CurrentMandator4Eyes = false;
                                    UserContext.Instance.NotifyCurrentMandatorChanged();

                                    // Proccesing informations
                                    impMandant.ImportAccounts(row);
                                    SetFeedback(Strings.String93);
                                    import.ImportWinPayPaymentsFile(impMandant.AccountIDs, newMandator, row["NUMMER"].ToString(), "epopen.dbf", 40, 40);
                                    // Imported and Ignored are read right after each import call;
                                    // any ignored record fills the matching Bad column and lowers
                                    // the status to Warning.
                                    feedbackRow["PendingOK"] = import.Imported;
                                    if (import.Ignored > 0)
                                    {
                                        feedbackRow["PendingBad"] = import.Ignored;
                                        migratedMandators = (int)MigrationStatus.Warning;
                                    }

                                    SetFeedback(Strings.String94);
                                    import.ImportWinPayPaymentsFile(impMandant.AccountIDs, newMandator, row["NUMMER"].ToString(), "eparchiv.dbf", 38, 39);
                                    feedbackRow["ArchiveOK"] = import.Imported;
                                    if (import.Ignored > 0)
                                    {
                                        feedbackRow["ArchiveBad"] = import.Ignored;
                                        migratedMandators = (int)MigrationStatus.Warning;
                                    }

                                    // The List columns take the counts left by
                                    // ImportWinPayPreparedPayments, the second of these two calls.
                                    SetFeedback(Strings.String134);
                                    import.ImportWinPayPaymentList(row["NUMMER"].ToString(), "epplist.dbf", 2);
                                    import.ImportWinPayPreparedPayments(impMandant.AccountIDs, newMandator, row["NUMMER"].ToString(), "epprep.dbf", 35);
                                    feedbackRow["ListOK"] = import.Imported;
                                    if (import.Ignored > 0)
                                    {
                                        feedbackRow["ListBad"] = import.Ignored;
                                        migratedMandators = (int)MigrationStatus.Warning;
                                    }

                                    // Base data files are imported one per payment type, each
                                    // announced in label 2; their counts are not recorded in the
                                    // feedback row.
                                    SetFeedback(Strings.String108);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "epesrtn.dbf", 16, Constants.PaymentType.EsrDebitAdvice);
                                    SetFeedback(Strings.String109);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "epesrend.dbf", 17, Constants.PaymentType.EsrSepa);
                                    SetFeedback(Strings.String110);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "eppkonto.dbf", 16, Constants.PaymentType.Esr);
                                    SetFeedback(Strings.String111);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "epbank.dbf", 31, Constants.PaymentType.BankDomestic);
                                    SetFeedback(Strings.String112);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "epipi.dbf", 16, Constants.PaymentType.Ipi);
                                    SetFeedback(Strings.String113);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "eppkausl.dbf", 18, Constants.PaymentType.PostForeign);
                                    SetFeedback(Strings.String114);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "eppostza.dbf", 15, Constants.PaymentType.PostPayments);
                                    SetFeedback(Strings.String203);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "epwir.dbf", 17, Constants.PaymentType.Wir);
                                    SetFeedback(Strings.String216);
                                    import.ImportWinPayBase(row["NUMMER"].ToString(), "epbuch.dbf", 2, Constants.PaymentType.Message);

                                    // LSV+ data, and WinFibu with WinFaktura data, are migrated
                                    // only when the MigrateLsvPlus and MigrateWinFibu features are
                                    // enabled.
                                    if (UserContext.Instance.IsEnabled(Feature.MigrateLsvPlus))
                                        import.ImportLsvPlusDatabase(newMandator, row["NUMMER"].ToString());
                                    if (UserContext.Instance.IsEnabled(Feature.MigrateWinFibu))
                                    {
                                        import.ImportWinFibuDatabases(newMandator, row["NUMMER"].ToString());
                                        import.ImportWinFakturaDatabases(newMandator, row["NUMMER"].ToString());
                                    }

                                    Mandator.RemoveOldCMInfo(UserContext.Instance.CurrentMandatorId);
                                    SetFeedback(string.Empty);
                                    // Compares the old mandant number with the old last used
                                    // mandant; msg holds the new mandator text also shown in the
                                    // MandNew column.
                                    if (row["NUMMER"].ToString() == lastMandantNumber)
                                        GlobalSettings.WriteProfileString("Options", "LastMandant", msg);
                                }
                                // The row is added only when the try body completes; a mandant
                                // that throws is logged and gets no feedback row.
                                feedbackRow["Status"] = migratedMandators;
                                feedbackTable.Rows.Add(feedbackRow);
                            }
                            catch (Exception ex)
                            {
                                // Errors are contained per mandant so the remaining mandants still
                                // migrate.
                                Utilities.LogException(ex);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, null, ex);
                            }
                        }
                        import.CleanUp();

                        try
                        {
                            // Bar 1 is reused for the account step, which restarts it from its own
                            // count.
                            progressBar1.Value = 100;
                            lblFeedback1.Text = Strings.AccountImportLabel;
                            MigrateAccountTransactions(dicMandatorPassword);
                        }
                        catch (Exception ex)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, Strings.AllAccountTransactionImportFailed, ex);
                        }
                    }
                }

                // Shown modally once the table is complete, whether or not any mandant was read.
                DlgMigratePayMaker32Feedback dlgFeed = new DlgMigratePayMaker32Feedback(feedbackTable){Owner = this};
                dlgFeed.ShowDialog();

                readNext = false;
            }

            // Yes marks a finished migration; processing is cleared before Close so FormClosing
            // lets the form close.
            DialogResult = DialogResult.Yes;
            this.processing = false;
            // The contract question is asked only when a current mandator is available and the
            // CreateCreditContract permission is granted; otherwise a notice says the contract was
            // not migrated.
            bool migrateContract = (UserContext.Instance.CurrentMandatorAvailable && MandatorUserPermission.PermissionGranted(ComponentPermission.CreateCreditContract, null));
            CreateNewContract = false;
            if (migrateContract)
            {
                if (MessageBox.Show(this, Strings.MigratePayMaker32CreateContract, Strings.String171, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CreateNewContract = true;
                }
            }
            else
            {
                MessageBox.Show(this, Strings.MigratePayMaker32ContractNotMigrated, Strings.String171, MessageBoxButtons.OK);
            }
            Close();
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, Strings.EndDataMigration);
        }

        /// <summary>
        /// Reads the old account transactions, decides which mandator gets each old account and
        /// imports them one by one. With no mandators nothing happens, and with one mandator every
        /// account goes to it. With several, the user maps accounts in DlgPayMaker32Accounts;
        /// cancelling leaves the mapping empty, so no account is imported.
        /// </summary>
        private void MigrateAccountTransactions(Dictionary<int, string> passwordDic)
        {
            WinPayAccountTransactionReader accReader = new WinPayAccountTransactionReader(mandantRootPath);
            int mandatorCount = Mandator.CountMandators();
            if (mandatorCount > 0)
            {
                AccountList accs = accReader.GetAccounts();

                Dictionary<AccountInfo, int> mapping = new Dictionary<AccountInfo, int>();
                // A single mandator needs no question; a missing id becomes -1 and leaves the
                // mapping empty.
                if (mandatorCount == 1)
                {
                    MandatorCollection mandObj = Mandator.GetAll();
                    int mandatorId = -1;
                    if (mandObj != null && mandObj.Count > 0)
                    {
                        mandatorId = mandObj[0].MandatorId.GetValueOrDefault(-1);
                    }
                    if (mandatorId >= 0)
                    {
                        foreach (AccountInfo acc in accs.Accounts)
                        {
                            mapping.Add(acc, mandatorId);
                        }
                    }
                }
                else if (accs.Accounts.Length > 0)
                {
                    DlgPayMaker32Accounts dlgPayMaker32Accounts = new DlgPayMaker32Accounts(this, accs.Accounts, accountMigrationNotSupported);
                    if (dlgPayMaker32Accounts.ShowDialog() == DialogResult.OK)
                    {
                        mapping = dlgPayMaker32Accounts.MandatorMap;
                    }
                }

                // Same progress scheme as the mandant loop: 4 accounts give a count of 5, so bar 1
                // reaches 80 percent after the last one.
                double overallCount = accs.Accounts.Length + 1;
                int percDoneStep1 = 0;

                foreach (AccountInfo acc in accs.Accounts)
                {
                    percDoneStep1++;
                    progressBar1.Value = (int)((percDoneStep1 * 100) / overallCount);
                    Application.DoEvents();

                    // Accounts without a mapping are passed over but still advance the progress.
                    if (mapping.ContainsKey(acc))
                    {
                        int mandatorId = mapping[acc];
                        // A match on either the clearing number or the bank name blocks the
                        // account and shows one message per blocked account.
                        if (Array.IndexOf(accountMigrationNotSupported, acc.ClearingNbr) >= 0 || Array.IndexOf(accountMigrationNotSupported, acc.BankName) >= 0)
                        {
                            MessageBox.Show(string.Format(Strings.AccountImportNotSupportedLong, acc.Number), Strings.AccountImportNotSupported);
                        }
                        else
                        {
                            try
                            {
                                SetFeedback(string.Format(Strings.AccountImportLabelProgressAccount, acc.Number));

                                XmlDocument xmlTransactions = accReader.GetAccountTransactions(acc);

                                // Passwords from migrated mandators come first. Otherwise the
                                // stored mandator password is read and cached for the next account
                                // of the same mandator, but only when non-empty, so an empty
                                // result is looked up again each time.
                                string password;
                                if (!passwordDic.TryGetValue(mandatorId, out password))
                                {
                                    password = Mandator.GetPassword(mandatorId);
                                    if (!string.IsNullOrEmpty(password))
                                    {
                                        passwordDic.Add(mandatorId, password);
                                    }
                                }

                                ImportAccount(mandatorId, password, acc, xmlTransactions);
                            }
                            catch (Exception ex)
                            {
                                // A failing account is logged as a warning and the loop moves on
                                // to the next one.
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, string.Format(Strings.AccountTransactionImportFailed, acc.AccountName), ex);
                            }
                        }
                    }
                }

                SetFeedback(string.Empty);
                // Old users whose account data could not be read are only logged, after all
                // accounts are processed.
                foreach (KeyValuePair<string, Exception> userEx in accs.UserErrors)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, string.Format(Strings.AccountImportUserReadFailed, userEx.Key), userEx.Value);
                }
            }

        }


        /// <summary>
        /// Switches UserContext to the target mandator the same way the mandant import does,
        /// because AddOrUpdateAccountRecord binds new or updated accounts to the current mandator.
        /// It then creates or updates the account record and imports its transactions from the
        /// statement XML.
        /// </summary>
        private void ImportAccount(int mandatorId, string password, AccountInfo account, XmlDocument accountStatements)
        {
            UserContext.Instance.CurrentMandatorNumber = Mandator.GetMandatorNr(mandatorId);
            UserContext.Instance.CurrentMandatorId = mandatorId;
            UserContext.Instance.CurrentMandatorPath = string.Format("{0}Mand{1:000}\\",
                UserContext.Instance.UserDataPath, UserContext.Instance.CurrentMandatorNumber);
            UserContext.Instance.CurrentMandator4Eyes = false;
            UserContext.Instance.NotifyCurrentMandatorChanged();

            // Guid.Empty means the record could not be stored or the user cancelled the account
            // dialog; then no transactions are imported.
            Guid accountId = AddOrUpdateAccountRecord(account, out string clearing, out string accountNo);
            if (accountId != Guid.Empty)
            {
                DateTime minDate = DateTime.MinValue;
                DateTime maxDate = DateTime.MaxValue;
                int transactionCount = 0;

                // statement detail
                XmlNode transRoot = accountStatements.SelectSingleNode("/Data/TransactionType/Account/Transactions");
                // Transactions come from /Data/TransactionType/Account/Transactions, with
                // ReportProgress driving bar 2; the follow-up steps run only when the import
                // reports success.
                if (AccountTransaction.ImportTransactionsFromXml(KindOfDB.CLIENT_SERVER, accountId, transRoot, ref minDate, ref maxDate, ref transactionCount, ReportProgress))
                {
                    new FinancialBusinessFunctions.VALNEREL.ValnerelFinancialBusinessFunctions();
                    // An extra ini update is made only when the head-office clearing equals
                    // constBriritorBC.
                    if (BankClearing.Instance.GetHauptsitzClearingNo(accountNo) == Constants.constBriritorBC)
                    {
                        BRIRITORAccountMigration.UpdateValnerelBriritorPhoenixIni(accountId, accountNo, clearing);
                    }

                    // get ending balance
                    Account.UpdateAccountBalance(KindOfDB.CLIENT_SERVER, accountId);
                }
            }
        }

        /// <summary>
        /// Callback for the transaction import; scales step/total to a percent, e.g. 30 of 120
        /// gives 25, and expects total above zero.
        /// </summary>
        public void ReportProgress(int step, int total)
        {
            progressBar2.Value = (int)((step * 100) / total);
            Application.DoEvents();
        }

        /// <summary>
        /// Finds or creates this program's account record for an old account and returns its id, or
        /// Guid.Empty on cancel or error. The old number is normalised first. An IBAN is kept in
        /// transfer format; otherwise the account number and clearing are kept, with an IBAN
        /// derived where the bank feature allows. The out values report the number and clearing
        /// finally used.
        /// </summary>
        private Guid AddOrUpdateAccountRecord(AccountInfo account, out string accountNo, out string clearingNo)
        {
            string msgGuid = null; //dummy for update function
            string keyAccount = account.Number;
            string iban = string.Empty;
            // Leading zeros are removed and a clearing of 1 becomes 9000, so "0001" turns into
            // "9000"; an all-zero clearing ends up empty.
            string clearing = account.ClearingNbr.TrimStart('0');
            if (clearing == "1")
                clearing = "9000";

            // For an IBAN the clearing is taken from the IBAN and the key account is emptied, so
            // lookup and insert go by IBAN only.
            if (IBANFunc.IsIBAN(account.Number, true) == IBANType.IBANnormal)
            {
                iban = IBANFunc.TransferFormat(account.Number);
                accountNo = iban;
                clearing = IBANFunc.ExtractClearing(iban);
                keyAccount = string.Empty;
            }
            else
            {
                IBANToolDialogInterface.IBAN_Convert(keyAccount, clearing, out accountNo);
            }

            if (string.IsNullOrEmpty(accountNo))
            {
                accountNo = account.Number;
            }

            StructuredAddress address = new StructuredAddress
            {
                Name = account.Owner
            };
            double balance = 0;
            string currency = account.Currency;
            string accountName = account.AccountName;

            // When the conversion does not succeed, the raw number moves into the iban slot and
            // keyAccount is emptied, so the record is keyed by that number.
            if (string.IsNullOrEmpty(iban) && BankFeature.IBANConverterForDebit(clearing))
            {
                if (IBANToolDialogInterface.IBAN_Convert(keyAccount, clearing, out iban) != IBANToolInterface.IBANToolResponse.IbanConv_Converted)
                {
                    iban = keyAccount;
                    keyAccount = string.Empty;
                }
            }

            // Looks up the account by IBAN and key account; Guid.Empty means it does not exist
            // yet.
            Guid accountId = Account.GetAccountId(KindOfDB.CLIENT_SERVER, iban, keyAccount, true);
            // The reported number is the IBAN when there is one, else the key account.
            if (string.IsNullOrEmpty(iban))
            {
                accountNo = keyAccount;
            }
            else
            {
                accountNo = iban;
            }
            clearingNo = clearing;

            Guid msgDs;
            try
            {
                if (accountId == Guid.Empty)
                {
                    // For a new account, conversion and clearing extraction are tried again so the
                    // insert gets as complete data as possible.
                    if (iban.Length == 0 && keyAccount.Length > 0 && clearing.Length > 0 &&
                        BankFeature.IBANConverterForDebit(clearing))
                        IBANToolDialogInterface.IBAN_Convert(keyAccount, clearing, out iban);

                    if (clearing.Length == 0 && iban.Length > 0)
                        clearing = IBANFunc.ExtractClearing(iban);
                    clearingNo = clearing;

                    // Without clearing or currency the account is not inserted directly; the user
                    // completes it in DlgAccount. Allowed kinds follow the clearing: 9000 allows
                    // only postal accounts, 8391 WIR and bank, any other clearing bank only.
                    if (clearing.Length == 0 || currency.Length == 0)
                    {
                        DlgAccount dlgAcc = new DlgAccount(true)
                        {
                            AllowCashAccount = false,
                            VerifyPermission = false,
                            FormTitle = Strings.String18,
                            IntroText = Strings.String185,
                            CancelWarning = Strings.String186,
                            AccountHolderName = address.Name,
                            IBANAccount = accountNo,
                            CurrencyCode = currency,
                            AccountName = accountName,
                            Clearing = clearing,
                            Balance = balance,
                            AllowBankAccount = false,
                            AllowWirAccount = false,
                            AllowPostAccount = false
                        };

                        switch (clearing)
                        {
                            case "9000":
                                dlgAcc.AllowPostAccount = true;
                                break;
                            case "8391":
                                dlgAcc.AllowWirAccount = true;
                                dlgAcc.AllowBankAccount = true;
                                break;
                            default:
                                dlgAcc.AllowBankAccount = true;
                                break;
                        }

                        // On OK the id comes from the dialog's AddedAccountDSN; cancelling returns
                        // Guid.Empty and an empty number.
                        if (dlgAcc.ShowDialog(this) == DialogResult.OK)
                        {
                            accountNo = dlgAcc.IBANAccount;
                            msgDs = dlgAcc.AddedAccountDSN;
                        }
                        else
                        {
                            accountNo = string.Empty;
                            msgDs = Guid.Empty;
                        }
                    }
                    else
                    {
                        // Debit account type follows the clearing: 9000 gives FormPost, 8391
                        // FormPrint, anything else Unknown.
                        DebitAccountType debitAccountType = DebitAccountType.Unknown;
                        if (clearing == "9000")
                        {
                            debitAccountType = DebitAccountType.FormPost;
                        }
                        else if (clearing == "8391")
                        {
                            debitAccountType = DebitAccountType.FormPrint;
                        }

                        Guid accId = Account.InsertAccount(KindOfDB.CLIENT_SERVER, iban, debitAccountType, keyAccount, clearing, accountName, address, currency, string.Empty);
                        // Inserted and updated accounts are bound to the current mandator set by
                        // ImportAccount; Guid.Empty is returned without binding.
                        if (accId != Guid.Empty)
                        {
                            AccountPerMandator.BindAccountPerMandator(accId, UserContext.Instance.CurrentMandatorId, true);
                        }
                        msgDs = accId;
                    }
                }
                else
                {
                    Guid accId = Account.UpdateAccount(KindOfDB.CLIENT_SERVER, accountId, iban, keyAccount, accountName, currency, out msgGuid);

                    if (accId != Guid.Empty)
                    {
                        AccountPerMandator.BindAccountPerMandator(accId, UserContext.Instance.CurrentMandatorId, true);
                    }
                    msgDs = accId;
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged as a warning and reported as Guid.Empty, which makes
                // ImportAccount skip the transactions.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, Strings.String28, ex);
                msgDs = Guid.Empty;
            }

            return msgDs;
        }
        /// <summary>
        /// Starts a new sub-step: bar 2 resets to 0, label 2 shows the step text, and DoEvents
        /// repaints both while the UI thread is busy.
        /// </summary>
        private void SetFeedback(string text)
        {
            progressBar2.Value = 0;
            lblFeedback2.Text = text;
            Application.DoEvents();
        }

        /// <summary>
        /// Supplies an account id for an old payment whose debit account is not known yet. The
        /// accounts table caches number to id so each number is resolved once. Archived payments
        /// get a placeholder account; for the others the user enters the account.
        /// </summary>
        private Guid import_WinPayPaymentImportAddDebitAccount(string account, Hashtable accounts, Hashtable fields)
        {
            string termin = fields["TERMIN"].ToString();
            string archiv;
            // A missing ARCHIV field counts as archived today, so the payment takes the
            // placeholder path.
            if (fields["ARCHIV"] == null)
            {
                archiv = DateTime.Today.ToString("yyyyMMdd");
            }
            else
            {
                archiv = fields["ARCHIV"].ToString();
            }
            DateTime printDate = DateTime.Today;
            DateTime? archiveDate = null;

            // TERMIN and ARCHIV are read as yyyyMMdd: characters 0-3 give the year, 4-5 the month,
            // 6-7 the day; other lengths keep the defaults.
            if (termin.Length == 8)
            {
                printDate = new DateTime(int.Parse(termin.Substring(0, 4)), int.Parse(termin.Substring(4, 2)), int.Parse(termin.Substring(6, 2)));
            }
            if (archiv.Length == 8)
            {
                archiveDate = new DateTime(int.Parse(archiv.Substring(0, 4)), int.Parse(archiv.Substring(4, 2)), int.Parse(archiv.Substring(6, 2)));
            }
            else if (archiv.Length == 0 && printDate.Year < 2000)
            {
                // An empty ARCHIV value still counts as archived when the print date lies before
                // the year 2000.
                archiveDate = printDate;
            }

            // Archived payments share one placeholder account per inactive number, with the
            // ignored clearing number, the name String126 and CHF.
            if (archiveDate != null)
            {
                string accountNo = Account.GetInactiveAccountNumber(account);
                if (accounts[accountNo] != null)
                    return (Guid)accounts[accountNo];

                StructuredAddress address = new StructuredAddress();
                Guid dsn = Account.InsertAccount(KindOfDB.CLIENT_SERVER, Account.GetInactiveAccountNumber(account),
                    DebitAccountType.Unknown, string.Empty, Constants.constIgnoredClearingNo,
                    Strings.String126, address, "CHF", string.Empty);
                accounts.Add(accountNo, dsn);
                return dsn;
            }
            else
            {
                DlgAccount dlgAcc = new DlgAccount(true)
                {
                    AllowCashAccount = false,
                    VerifyPermission = false,
                    FormTitle = Strings.String18,
                    IntroText = Strings.String105,
                    CancelWarning = Strings.String106,
                    AccountHolderName = string.Empty,
                    IBANAccount = account,
                    CurrencyCode = "CHF",
                    AccountName = string.Empty,
                    Clearing = string.Empty,
                    Balance = 0
                };
                // The dialog is parented to this form's window handle through WindowWrapper.
                if (dlgAcc.ShowDialog(new WindowWrapper(Handle)) == DialogResult.OK)
                {
                    string account1;
                    // The cache key is normalised so later payments with the same number find it:
                    // IBAN transfer format, postal format for FormPost accounts, otherwise the
                    // number as entered. A non-empty PropAccount is cached as a second key for the
                    // same id.
                    if (IBANFunc.IsIBAN(dlgAcc.IBANAccount, true) == IBANType.IBANnormal)
                    {
                        account1 = IBANFunc.TransferFormat(dlgAcc.IBANAccount);
                    }
                    else if ((dlgAcc.DebitAccountType == DebitAccountType.FormPost))
                    {
                        account1 = ESRFunc.TransferFormatPK(dlgAcc.IBANAccount);
                    }
                    else
                    {
                        account1 = dlgAcc.IBANAccount;
                    }
                    string account2 = dlgAcc.PropAccount;
                    if (accounts[account1] == null)
                        accounts.Add(account1, dlgAcc.AddedAccountDSN);
                    if (account2.Length > 0 && accounts[account2] == null)
                        accounts.Add(account2, dlgAcc.AddedAccountDSN);
                    return dlgAcc.AddedAccountDSN;
                }
                else
                {
                    // Guid.Empty when the user cancels the dialog.
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Turns a mandant import result into the Remarks text; every state not listed falls to
        /// String103.
        /// </summary>
        private string StateToString(PayMaker32ImportState state)
        {
            switch (state)
            {
                case PayMaker32ImportState.ImportedWithWarnings:
                    return Strings.String101;
                case PayMaker32ImportState.ImportCanceled:
                    return Strings.String102;
                case PayMaker32ImportState.AlreadyExists:
                    return Strings.String100;
                case PayMaker32ImportState.AlreadyExisting:
                    return Strings.String104;
                default:
                    return Strings.String103;
            }
        }

        /// <summary>
        /// Raised while reading mandants; shows DlgPayMaker32Password prefilled with the current
        /// password and returns false on cancel, leaving password unchanged.
        /// </summary>
        private bool impMandant_WinPayMandantImportPassword(string name, ref string password, int mandNum)
        {
            DlgPayMaker32Password dlgPass = new DlgPayMaker32Password(name, password, mandNum);
            if (dlgPass.ShowDialog() == DialogResult.OK)
            {
                password = dlgPass.Password;
                Application.DoEvents();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Scales records done to a percent for bar 2, e.g. 50 of 200 gives 25; total must be above
        /// zero.
        /// </summary>
        private void import_WinPayPaymentImportProgress(int recCount, int total)
        {
            progressBar2.Value = (int)((recCount * 100) / total);
            Application.DoEvents();
        }

        /// <summary>
        /// Close is refused while processing; only a close that goes through removes the static
        /// EventCenter subscription.
        /// </summary>
        private void DlgMigratePayMaker32Question_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = this.processing;
            if (!e.Cancel)
            {
                EventCenter.AskForAccessPassword -= EventCenter_AskForAccessPassword;
            }
        }
        #endregion

        #region unzipper
        /// <summary>
        /// Runs on the BackgroundWorker thread, and exceptions thrown here reach RunWorkerCompleted
        /// as e.Error. The UI culture is set for this thread first, so localized text created here
        /// matches the user's language. Existing files in the target are overwritten without
        /// asking.
        /// </summary>
        private void bgwUnzip_DoWork(object sender, DoWorkEventArgs e)
        {
            UserContext.Instance.SetCurrentThreadUICulture();

            ZipInfo zInfo = (ZipInfo)e.Argument;
            using (ZipFile objZip = ZipFile.Read(zInfo.zipFile))
            {
                objZip.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
                objZip.ExtractProgress += this.OnUnzipPercentDone;
                objZip.ExtractAll(zInfo.unzipPath, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Only after-entry events with a known total update progress, so an empty archive never
        /// divides by zero. For example, 7 of 20 entries gives 35 percent, sent to the worker and
        /// the wait window.
        /// </summary>
        public void OnUnzipPercentDone(Object source, ExtractProgressEventArgs args)
        {
            if ((args.EventType == ZipProgressEventType.Extracting_AfterExtractEntry) && (args.EntriesTotal > 0))
            {
                int extractPercent = (args.EntriesExtracted * 100) / args.EntriesTotal;
                bgwUnzip.ReportProgress(extractPercent);

                if (bgwUnzip.CancellationPending)
                {
                    args.Cancel = true;
                }
                wndWait.SetProgress(extractPercent);
            }
        }

        /// <summary>
        /// Ends the backup import with a warning; processing is cleared before Close so FormClosing
        /// does not cancel it.
        /// </summary>
        private void ShowErrorMsg(string msg)
        {
            wndWait.Close();
            MessageBox.Show(msg, Strings.String171, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.processing = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs after each extraction and advances the chain. Step 0 expects
        /// BackupData_CommonBaseUserData.zip in the temp folder and extracts it into Common. Step 1
        /// expects BackupData_ShellUserData.zip and extracts it into User. The next completion
        /// closes the wait window and starts the migration. A missing nested zip is reported as a
        /// wrong backup format.
        /// </summary>
        private void bgwUnzip_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.File, "Unzip backup failed.", e.Error);
                string userMsg = Exceptions.ToUserText(e.Error);
                this.ShowErrorMsg(string.Format(Strings.String170, userMsg));
            }
            else
            {
                switch (unzipStep)
                {
                    case 0:
                        // check if backupdata_commonbaseuserdata exists
                        string cbdzip = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "BackupData_CommonBaseUserData.zip");
                        if (!File.Exists(cbdzip))
                        {
                            this.ShowErrorMsg(string.Format(Strings.ImportWrongBackupFormat, zipPath));
                            return;
                        }

                        // unzip common folder
                        ZipInfo zInfo = new ZipInfo();
                        zInfo.zipFile = cbdzip;
                        zInfo.unzipPath = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "Common");

                        // The step is advanced before PrepareTempDirectory so it empties the
                        // target folder instead of deleting the nested zips.
                        this.unzipStep = 1;
                        if (!PrepareTempDirectory(zInfo))
                        {
                            // PrepareTempDirectory has already reported the error and closed the
                            // form.
                            return;
                        }

                        Directory.CreateDirectory(zInfo.unzipPath);
                        wndWait.SetWaitText(string.Format(Strings.String168, this.unzipStep + 1));
                        bgwUnzip.RunWorkerAsync(zInfo);
                        break;

                    case 1:
                        // check if shelluserdata exists
                        string sudzip = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "BackupData_ShellUserData.zip");
                        if (!File.Exists(sudzip))
                        {
                            this.ShowErrorMsg(string.Format(Strings.ImportWrongBackupFormat, zipPath));
                            return;
                        }
                        // unzip user folder
                        ZipInfo zInfo2 = new ZipInfo();
                        zInfo2.zipFile = sudzip;
                        zInfo2.unzipPath = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "User");

                        this.unzipStep = 2;
                        if (!PrepareTempDirectory(zInfo2))
                        {
                            return;
                        }

                        Directory.CreateDirectory(zInfo2.unzipPath);
                        wndWait.SetWaitText(string.Format(Strings.String168, this.unzipStep + 1));
                        bgwUnzip.RunWorkerAsync(zInfo2);
                        break;

                    default:
                        wndWait.Close();
                        this.wndWait = null;
                        // Cleared here and set again at the start of StartImportDataDir.
                        this.processing = false;
                        StartImportDataDir();
                        break;
                }
            }
        }

        /// <summary>
        /// Step 0 deletes both nested zips left from an earlier import, so the existence checks
        /// after extraction see only files from this backup; later steps create and empty their
        /// target folder. Any exception closes the wait window, shows the error, clears processing,
        /// cancels the dialog and returns false.
        /// </summary>
        private bool PrepareTempDirectory(ZipInfo zInfo)
        {
            try
            {
                if (this.unzipStep == 0)
                {
                    // remove zip before start
                    string cbdzip = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "BackupData_CommonBaseUserData.zip");
                    if (File.Exists(cbdzip))
                    {
                        File.Delete(cbdzip);
                    }
                    cbdzip = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), "BackupData_ShellUserData.zip");
                    if (File.Exists(cbdzip))
                    {
                        File.Delete(cbdzip);
                    }
                }
                else
                {
                    Directory.CreateDirectory(zInfo.unzipPath);
                    if (Directory.Exists(zInfo.unzipPath))
                    {
                        Utilities.EmptyFolder(new DirectoryInfo(zInfo.unzipPath));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (wndWait != null)
                {
                    wndWait.Close();
                }
                MessageBox.Show(string.Format(Strings.String170, ex.Message), Strings.String171, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.processing = false;
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }
        }
        #endregion
    }
}
