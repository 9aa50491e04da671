/*
 * Runs the mandator selection dialog and the export and import of a whole mandator. Choosing a
 * mandator releases the previous mandator's freeze lock, clears the shared UserContext, refills it
 * and takes a MandatorInUse lock. Export copies the mandator's rows into a fresh SQLite database
 * through ExportEntity, then zips that database together with an XML description and the
 * mandator's files. Import reads such a zip, creates a new mandator and copies the rows back,
 * merging accounts that already exist. Both directions run on a background worker behind
 * DlgWaitWindow and hold a lock on the entire database. They redirect entity connections with
 * SwitchExternal and SwitchInternal while columnValueMapping translates keys from their old values
 * to new ones.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.VistaDBMigration;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.PayMaker32Interface;
using SELLAZA.CoreLib;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DalShared = ZalroRix.Shared.DAL.DalShared;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;
using DalWelletro = ZalroRix.Shared.DAL.DalWelletro;
using AccountType = ZalroRix.Shared.Core.DebitAccountType;
using LockAreas = ZalroRix.Shared.Core.LockAreas;

namespace ZalroRix.Shared.GUI.Forms
{
  /// <summary>
  /// Besides selecting a mandator, the dialog starts export and import, and keeps the lock, path
  /// and mapping state of one such run in its fields.
  /// </summary>
  public class DlgLoginMandator : DlgParent  {
    /// <summary>
    /// Result of PrepareStartupLogin. The shown code only ever returns AUTOSTART, when a mandator
    /// was opened without showing the dialog, or SHOW_LOGIN_DLG; CANCEL is never returned here.
    /// </summary>
    public enum PrepareResult {
      SHOW_LOGIN_DLG,
      AUTOSTART,
      CANCEL,
      // The names the program's start uses:
      Continue = SHOW_LOGIN_DLG, HasError = CANCEL
    }

    /// <summary>
    /// Control that the Shown handler focuses once the form is visible; when it is null, nothing is
    /// focused explicitly.
    /// </summary>
    Control focusControl;
    /// <summary>
    /// When true, closing the dialog without OK asks for confirmation and may be vetoed in
    /// FormClosing.
    /// </summary>
    bool userMUSTLogin;
    /// <summary>
    /// Wait window hosting the background worker of the current export or import. The DoWork
    /// handlers read their argument from it and the completion handlers close it.
    /// </summary>
    DlgWaitWindow  wndWait;
    /// <summary>
    /// Entire-database lock held while an export or import runs. It is only released through
    /// Unlock, which nulls the field, so the several release points (early returns, the completion
    /// handlers, the import finally block) may run in any combination without disposing the lock
    /// twice.
    /// </summary>
    Lock dbLock;
    /// <summary>
    /// During export, the mandator whose rows are copied; during import, the new mandator id that
    /// imported rows receive. It is set at the start of ExportMandator and ImportSQLiteData and
    /// reset to 0 at their end.
    /// </summary>
    int importExportMandatorId = 0;

    /// <summary>
    /// Path to an external SQLite database which should be used instead of the defined database. That's needed
    /// to import or export mandator data.
    /// </summary>
    string externalSqliteDbPath = null;

    /// <summary>
    /// Password of the external, <see cref="externalSqliteDbPath">database</see>.
    /// </summary>
    string externalSqliteDbPassword = null;

    /// <summary>
    /// Map column values on import or export to keep foreign-key relations
    /// </summary>
    ColumnValueMapping columnValueMapping = null;

    /// <summary>
    /// All esr file must be imported once. Store the imported once in this variable.
    /// </summary>
    readonly HashSet<Guid> importedEsrFileIds = new HashSet<Guid>();

    /// <summary>
    /// Signature matching AskOverwriteAccount, so that method can be passed to Control.Invoke and
    /// run on the wait window's thread.
    /// </summary>
    private delegate bool AskOverwriteAccountMethodInvoker(bool invokeRequired, DataRow importedAccount, DataRow existingAccount);

    /// <summary>
    /// Zip folder that holds the mandator directory on export. Import extracts only the entries
    /// starting with it and strips the name plus one separator.
    /// </summary>
    const string MandatorDataZipPath = "MandatorData";

    /// <summary>
    /// Defines what percent part of the overall progress is caused by
    /// a single zip entry. Must be > 0.
    /// </summary>
    int stepPercent = 0;

    /// <summary>
    /// The caller decides whether a login is mandatory, which only affects the confirmation in
    /// FormClosing, and whether the dialog shows in the taskbar.
    /// </summary>
    public DlgLoginMandator(bool userMUSTLogin, bool showInTaskbar)  {
      InitializeComponent();
      this.userMUSTLogin = userMUSTLogin;
      this.ShowInTaskbar = showInTaskbar;
    }

    /// <summary>
    /// Fills the list and reselects the mandator that is currently open. If that name is not in the
    /// list, the first entry stays selected.
    /// </summary>
    public void PrepareNormalLogin()  {
      string oldSelected = UserContext.Instance.CurrentMandatorName;
      //listbox für die Mandanten laden
      LoadMandanten();
      // LoadMandanten always appends the placeholder item, so this test holds whenever the list
      // has just been loaded.
      if (this.listBox1.Items.Count > 0)  {
        this.listBox1.SelectedIndex = 0;  //standard Mandant
      }
      //falls der letzte Mandant ein anderer ist , diesen selektiertieren
      int nIndex = listBox1.FindStringExact(oldSelected);
      if (nIndex > -1)   {
        listBox1.SelectedIndex = nIndex;
      }
    }

    /// <summary>
    /// Decides whether the program may open a mandator without showing the dialog. The list always
    /// ends with the placeholder of id 0, so two items mean exactly one real mandator, which is
    /// then auto-opened whatever the AutoMandant setting says. With more items, the mandator named
    /// by the LastMandant profile entry is used if it is still listed; otherwise auto-start is
    /// turned off. Any failure of SaveMandatorToContext, such as a mandator locked elsewhere, falls
    /// through to SHOW_LOGIN_DLG.
    /// </summary>
    public PrepareResult PrepareStartupLogin()  {
      bool passwordSet = false ;
      bool autoMandator = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "AutoMandant", Defaults.DefaultAutoMandator);
      string lastMandator = GlobalSettings.GetProfileString("Options", "LastMandant", String.Empty);

      VWUserMandator userMandator = null;

      LoadMandanten();

      // Selecting the first item keeps SelectedItem non-null below, even when only the placeholder
      // is in the list.
      listBox1.SelectedIndex = 0;
      // Example: one real mandator plus the placeholder gives Count 2. The real mandator is at
      // index 0, which is already selected above.
      if (listBox1.Items.Count == 2)
      {
        userMandator = listBox1.Items[0] as VWUserMandator;
        passwordSet = IsPasswortSet(userMandator);

        autoMandator = true ;
      }
      else if (listBox1.Items.Count > 2)
      {
        int nIndex = listBox1.FindStringExact(lastMandator);
        if (nIndex > -1)  {
          listBox1.SelectedIndex = nIndex;
          userMandator = listBox1.Items[nIndex] as VWUserMandator;
          passwordSet = IsPasswortSet(userMandator);
        }
        else {
          // LastMandant names no listed mandator, so userMandator stays null and no real mandator
          // can be auto-opened below.
          autoMandator = false;
        }
      }

      // With only the placeholder listed and AutoMandant on, this branch runs with userMandator
      // null. It passes the placeholder to SaveMandatorToContext, which clears the context and
      // returns true, so the program starts with no mandator open. Both inner branches make the
      // same call.
      if ((autoMandator) && (! passwordSet)) {
        String errorMessage;

        if ((userMandator != null) && (userMandator.MandatorId > 0) && (UserContext.Instance.IsEnabled(Feature.Security_RememberPassword)))
        {
          if (SaveMandatorToContext (listBox1.SelectedItem, out errorMessage))   
          {
            return PrepareResult.AUTOSTART;
          }
        }
        else 
        {
          if (SaveMandatorToContext(listBox1.SelectedItem, out errorMessage))
          {
            return PrepareResult.AUTOSTART;
          }
        }
      }
      else if ((autoMandator) && (passwordSet) && (userMandator != null) && (userMandator.MandatorId > 0)) 
      {
        string errorMessage;

        if (SaveMandatorToContext(listBox1.SelectedItem, out errorMessage)) 
        {
          return PrepareResult.AUTOSTART;
        }
      }

      return PrepareResult.SHOW_LOGIN_DLG;
    }

    /// <summary>
    /// Sets the window icon and a title built from the product title and String14.
    /// </summary>
    private void DlgLoginMandator_Load(object sender, EventArgs e)  {
      Icon = UserContext.Instance.ProgramIcon;
      Text = String.Format("{0} - {1}", DalWelletro.ProductInformation.GetProductTitle(), Strings.String14);
    }

    /// <summary>
    /// Focus only takes effect on a visible control, which is why it is applied in Shown rather
    /// than in Load.
    /// </summary>
    void DlgLoginMandator_Shown(object sender, EventArgs e)  {
      if (focusControl != null)  {
        focusControl.Focus();
      }
    }

    /// <summary>
    /// Any close other than OK (the Cancel button, the close box, Escape through CancelButton) asks
    /// String10 when a login is mandatory. Any answer except Yes keeps the dialog open.
    /// </summary>
    void DlgLoginMandator_FormClosing(object sender, FormClosingEventArgs e)  {
      if (DialogResult != DialogResult.OK)
      {
        // You may want to disable cancel instead, but we obviously do not have 
        // an open mandator here.
        if ((userMUSTLogin) && (DialogResult.Yes != MessageBox.Show(ZalroRix.Shared.GUI.Strings.String10, ZalroRix.Shared.GUI.Strings.String14, MessageBoxButtons.YesNo, MessageBoxIcon.Question))) {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Rebuilds the list from the mandators visible to the current user and always appends a
    /// placeholder VWUserMandator named String4 with MandatorId 0. The placeholder stands for
    /// choosing no mandator; SaveMandatorToContext, export and PrepareStartupLogin all test for id
    /// 0.
    /// </summary>
    private void LoadMandanten() {
      listBox1.Items.Clear();
      
      VWUserMandatorCollection mandators = DalUserData.VWUserMandator.GetMandatorsForUserId(UserContext.Instance.UserId);
      if (mandators != null) {
        foreach (VWUserMandator mandator in mandators) {
          listBox1.Items.Add(mandator);
        }
      }

      // The placeholder is appended last, so real mandators keep indexes 0 to Count-2.
      VWUserMandator vmtmp = new VWUserMandator();
      vmtmp.Mandator = ZalroRix.Shared.GUI.Strings.String4;
      vmtmp.MandatorId = 0;
      listBox1.Items.Add(vmtmp);
    }

    /// <summary>
    /// Makes the given list item the current mandator in UserContext. It first records the name as
    /// LastMandant, deinitialises WinFibu, releases the old freeze lock and resets every context
    /// field to the no-mandator state, so a later failure leaves no mandator open rather than the
    /// previous one. For a real mandator it then takes a MandatorInUse lock with one second of
    /// retries, fills the context and seeds the default categories. It returns false, with a
    /// formatted MandatorInUse message, only when that lock cannot be taken.
    /// </summary>
    private bool SaveMandatorToContext(object oMandator, out string errorMessage) {
      errorMessage = String.Empty;
      VWUserMandator mandator = (VWUserMandator)oMandator;

      // The name is written before any check, so a mandator that then turns out to be locked is
      // still remembered as the last one.
      GlobalSettings.WriteProfileString("Options", "LastMandant",
        (mandator == null) ? null : mandator.Mandator);
      WinFibu.WFDeinit();
      Lock freezeLock = UserContext.Instance.CurrentMandatorFreezeLock;
      // Unlock disposes and nulls the local copy, which is written back so the context no longer
      // holds a disposed lock. Releasing before acquiring lets the same mandator be selected
      // again.
      Unlock(ref freezeLock);
      UserContext.Instance.CurrentMandatorFreezeLock = freezeLock;
      UserContext.Instance.CurrentMandatorName = ZalroRix.Shared.GUI.Strings.String76;
      UserContext.Instance.CurrentMandatorNumber = 0;
      UserContext.Instance.CurrentMandatorId = 0;
      UserContext.Instance.CurrentMandatorPath = String.Empty;
      UserContext.Instance.CurrentMandator4Eyes = false;
      UserContext.Instance.CurrentMandatorFibuType = 0;
      UserContext.Instance.CurrentMandatorCMOldMandatorNumber = 0;
      UserContext.Instance.CurrentMandatorCMPassword = String.Empty;

      // Listeners first see the cleared state. They are notified again after a successful switch
      // and once more at the end.
      UserContext.Instance.NotifyCurrentMandatorChanged();

      if ((mandator != null) && (mandator.MandatorId > 0)) {
        LockAreas.MandatorInUseLockArea lockArea = new LockAreas.MandatorInUseLockArea(mandator.Mandator, Utilities.GetSafeInt(mandator.Number));
		    // A null lock means another holder has this mandator; the context then stays in the
		    // cleared state set above.
		    UserContext.Instance.CurrentMandatorFreezeLock = UserContext.Instance.LockManager.LockWithRetry (this, new TimeSpan (0, 0, 1), lockArea);

        if (UserContext.Instance.CurrentMandatorFreezeLock == null) {
          errorMessage = String.Format(ZalroRix.Shared.GUI.Strings.MandatorInUse, mandator.Mandator, Utilities.GetSafeInt(mandator.Number));
          return false;
        }

        UserContext.Instance.CurrentMandatorName = mandator.Mandator;
        UserContext.Instance.CurrentMandatorNumber = Utilities.GetSafeInt(mandator.Number);
        UserContext.Instance.CurrentMandatorFibuType = Utilities.GetSafeInt(mandator.FIBUType);
        UserContext.Instance.CurrentMandatorCMOldMandatorNumber = Utilities.GetSafeInt(mandator.CMMandator);
        UserContext.Instance.CurrentMandatorCMPassword = Utilities.GetSafeString(mandator.CMPassword);
        UserContext.Instance.CurrentMandatorId = Utilities.GetSafeInt(mandator.MandatorId);
        // Bit 0 of the mandator Type switches four-eyes mode on: Type 3 gives true, Type 2 gives
        // false.
        UserContext.Instance.CurrentMandator4Eyes = ((Utilities.GetSafeInt(mandator.Type) & 0x01) == 0x01);
        // Same pattern as GetMandatorDirectory: number 7 with UserDataPath C:\Data\ gives
        // C:\Data\Mand007\.
        UserContext.Instance.CurrentMandatorPath = String.Format("{0}Mand{1:000}\\", UserContext.Instance.UserDataPath, UserContext.Instance.CurrentMandatorNumber);
        
        UserContext.Instance.NotifyCurrentMandatorChanged();
        // Set the default categories. When new categories are introduced in new versions of welletro,
        // make sure that they are added to this method to make them available for existing mandators.
        Category.AddDefaultCategories(UserContext.Instance.CurrentMandatorId);
      }

      UserContext.Instance.NotifyCurrentMandatorChanged();

      return true;
    }

    /// <summary>
    /// Mandator data directory for a number padded to three digits. For example, 42 gives
    /// UserDataPath + Mand042\, while 1234 keeps all four digits.
    /// </summary>
    private string GetMandatorDirectory(int mandNumber) {
      return string.Format("{0}Mand{1:000}\\", UserContext.Instance.UserDataPath, mandNumber);
    }

    /// <summary>
    /// True when the list entry carries a non-empty password.
    /// </summary>
    private bool IsPasswortSet(VWUserMandator userMandator) {
      return !String.IsNullOrEmpty(userMandator.Password);
    }

    /// <summary>
    /// Unlocks the contained lock and sets the reference to null.
    /// </summary>
	  private void Unlock(ref Lock lockToUnlock)
	  {
		  if (lockToUnlock != null)
		  {
			  lockToUnlock.Dispose();
			  lockToUnlock = null;
		  }
	  }

    /// <summary>
    /// OK and a double click in the list both land here. The out variable password receives the
    /// error text of SaveMandatorToContext, which is appended to String3 in the warning. On success
    /// the global MandatorChanged event fires before the dialog closes with OK.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)  {
      VWUserMandator mandator = (VWUserMandator)this.listBox1.SelectedItem;
      string password;

      if (!SaveMandatorToContext(listBox1.SelectedItem, out password)) {
        MessageBox.Show(this, Strings.String3 + password, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      EventCenter.FireMandatorChanged();
      DialogResult = DialogResult.OK;
      Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)  {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void listBox1_SelectedIndexChanged(object sender, EventArgs e)  {
      if (listBox1.SelectedItem is VWUserMandator) {
        VWUserMandator userMandator = (VWUserMandator)listBox1.SelectedItem;
        
        if ((userMandator.MandatorId != null) && (userMandator.MandatorId > 0)) {
          this.IsPasswortSet(userMandator);
        }
      }
    }

    /// <summary>
    /// Starts an export of the selected mandator. It first takes an exclusive lock on the whole
    /// database with one second of retries, and silently does nothing if that fails. It then asks
    /// for the target file, confirms the long running task and asks for an export password, which
    /// is stored on the mandator. Every early exit releases the lock; once the wait window runs,
    /// Export_RunWorkerCompleted releases it.
    /// </summary>
    private void btnExport_Click(object sender, EventArgs e)  {
      // Exclusively lock entire database while exporting, because user may also use "settings"
      Unlock(ref dbLock);

      var lockArea = new LockAreas.EntireDBLockArea();
      dbLock = UserContext.Instance.LockManager.LockWithRetry (this, new TimeSpan (0, 0, 1), lockArea);
      if (dbLock == null) {
        return;
      }

      if (listBox1.SelectedItem != null) {
        // 1. export new mandant or none mandant
        if (((VWUserMandator)listBox1.SelectedItem).MandatorId == 0) {
          this.ShowBalloonMessage(ZalroRix.Shared.GUI.Strings.String88, this.listBox1);
          Unlock(ref dbLock);
          return;
        }
      }
      else {
        this.ShowBalloonMessage (ZalroRix.Shared.GUI.Strings.String88, this.listBox1);
        Unlock(ref dbLock);
        return;
      }

      string defaultMandFileName = ZipFunction.CreateMandatorZipName(((VWUserMandator)listBox1.SelectedItem).Mandator);
      // Appends the dialog's DefaultExt, which InitializeComponent sets to mexport.
      defaultMandFileName = defaultMandFileName + "." + saveFileDialog1.DefaultExt;
      saveFileDialog1.FileName = defaultMandFileName;
      if (saveFileDialog1.ShowDialog() != DialogResult.OK) {
        Unlock(ref dbLock);
        return;
      }

      // Long running task
      DlgAskLongRunningTask dlg = new DlgAskLongRunningTask(false);
      if (dlg.ShowDialog(this) != DialogResult.OK) {
        Unlock(ref dbLock);
        return;
      }

      DlgPassword passwordDlg = new DlgPassword("", UserContext.Instance.IsEnabled(Feature.Security_RememberPassword), DlgPassword.PasswordType.MandatorExport, ((VWUserMandator)listBox1.SelectedItem).Mandator, false);
      // ShowDialog is evaluated first, so the password dialog always appears. The export goes on
      // when the dialog returns OK, or whatever it returns when RememberPassword is off. In both
      // cases the mandator's password becomes NewPassword without trailing spaces and is saved
      // before the export starts.
      if (passwordDlg.ShowDialog() == DialogResult.OK || UserContext.Instance.IsEnabled(Feature.Security_RememberPassword) == false) {
        int mandId = (int)((VWUserMandator)listBox1.SelectedItem).MandatorId;

        Mandator mand = Mandator.GetMandator(mandId);
        Assertions.CheckObject("mand", mand);
        mand.Password = passwordDlg.NewPassword.TrimEnd();
        mand.Save();
      }
      else {
        Unlock(ref dbLock);
        return;
      }

      // Export_DoWork runs on the wait window's worker with the selected VWUserMandator as its
      // argument, and Export_RunWorkerCompleted handles the outcome. ShowDialog blocks until that
      // handler closes the window.
      wndWait = new DlgWaitWindow(Strings.CreatingExportFile, true, false, Export_DoWork, Export_RunWorkerCompleted, null,
                                  listBox1.SelectedItem, Strings.ExportCancelHint, Images.dbToDbTransferAnimation);
      wndWait.ShowDialog(this);
    }

    /// <summary>
    /// Starts an import from a zip chosen by the user, under an exclusive lock on the whole
    /// database. The lock is released in a finally block once the wait window has closed, and
    /// bgwImport_RunWorkerCompleted releases it as well; Unlock tolerates the second call. The
    /// mandator, account and category list events fire after the window closes, whether or not the
    /// import succeeded.
    /// </summary>
    private void btnImport_Click(object sender, EventArgs e)  {
      // Exclusively lock entire database while importing, because user may also use "settings"
      Unlock(ref dbLock);

      var lockArea = new LockAreas.EntireDBLockArea();
      dbLock = UserContext.Instance.LockManager.LockWithRetry (this, new TimeSpan (0, 0, 1), lockArea);
      if (dbLock == null) {
        return;
      }

      if (openFileDialog1.ShowDialog() != DialogResult.OK) {
        Unlock(ref dbLock);
        return;
      }

      try
      {
        // Long running task
        DlgAskLongRunningTask dlg = new DlgAskLongRunningTask(false);
        if (dlg.ShowDialog(this) != DialogResult.OK)
        {
          Unlock(ref dbLock);
          return;
        }

        // Import_DoWork receives the chosen file name as its argument. The using block disposes
        // the wait window after ShowDialog returns.
        using (wndWait = new DlgWaitWindow(Strings.ImportingMandatorData, true, false, Import_DoWork,
                                           bgwImport_RunWorkerCompleted, null,
                                           openFileDialog1.FileName, Strings.ImportCancelHint, Images.dbToDbTransferAnimation))
        {
          wndWait.ShowDialog(this);
        }
      }
      finally
      {
        Unlock(ref dbLock);
      }

      EventCenter.FireMandatorListModified();
      EventCenter.FireAccountListModified();
      EventCenter.FireCategoriesModified();
    }

    /// <summary>
    /// Background part of an export. It serialises the mandator to XML with its password encrypted,
    /// then copies the template SQLite database to RootDataPath\Export and ciphers it with the
    /// plain mandator password. It migrates that database, fills it through ExportMandator and
    /// writes a password-protected zip of the database, MandatorInfo.xml and the mandator
    /// directory. The temporary database is deleted in every case; a failure also deletes the
    /// partly written zip. Result is an ExMandatorImportFeedback carrying either the zip path or
    /// the user text of the exception.
    /// </summary>
    private void Export_DoWork(object sender, DoWorkEventArgs e) {
      UserContext.Instance.SetCurrentThreadUICulture();

      // DoWorkHandlerArgument is the VWUserMandator passed by btnExport_Click, which already
      // filtered out the placeholder, so MandatorId has a value.
      int mandatorId = ((VWUserMandator)wndWait.DoWorkHandlerArgument).MandatorId.Value;
      string selectedFileName = saveFileDialog1.FileName;

      string exportDirectory = Path.Combine(UserContext.Instance.RootDataPath, "Export");
      string templateFilePath = Path.Combine(Path.Combine(UserContext.Instance.ProgramPath, "Template"),
                                             "PmUserData.sqlite");
      // The export database always has this fixed name. File.Copy below overwrites anything left
      // from an earlier run, and the finally block deletes it.
      string exportFilePath = Path.Combine(exportDirectory, "PmUserData.sqlite");

      ZalroRix.Shared.Core.ICancelableWorker worker = new CancelableBackgroundWorker(sender as BackgroundWorker);
      try {
        worker.CheckCancellationPending();

        // Get and convert xml of mandator
        Mandator mandator = Mandator.GetMandator(mandatorId);
        Assertions.CheckObject("mand", mandator);
        // The plain password stays in mandPassword for ciphering the export database. Only the
        // in-memory mandator object gets the encrypted value for the XML, and that object is not
        // saved.
        string mandPassword = mandator.Password;
        if (!string.IsNullOrEmpty(mandator.Password)) {
          mandator.Password = Cryptor.EncryptString(mandator.Password);
        }

        // Store mandator properties (MandatorInfo)
        byte[] xmlText;
        using (MemoryStream xmlStream = new MemoryStream()) {
          var serializer = new XmlSerializer(mandator.GetType());
          // The XML is written as ISO-8859-1, and the writer's declaration names that encoding.
          using (var xmlTextWriter = new XmlTextWriter(xmlStream, Encoding.GetEncoding("ISO-8859-1"))) {
            serializer.Serialize(xmlTextWriter, mandator);
            // Closing the writer flushes it into xmlStream before ToArray reads the bytes.
            xmlTextWriter.Close();
          }
          xmlText = xmlStream.ToArray();
        }

        File.Copy(templateFilePath, exportFilePath, true);
        // CipherDatabase receives the application's SQLite password and the plain mandator
        // password. Import later passes the mandator password taken from MandatorInfo.xml as
        // dbPassword for this file.
        DalShared.SQLiteFunctions.CipherDatabase(exportFilePath, Cryptor.GetSQLitePassword(), mandPassword);
        // The template may be older than the running version. MigrateDBIfRequired receives the
        // directory rather than the file, like every external path in this class.
        MigrateDBIfRequired(Path.GetDirectoryName(exportFilePath), mandPassword, worker);
        worker.CheckCancellationPending();

        // Only OnUnzipPercentDone reads this value, and only during import; export progress goes
        // through eventHandler instead.
        stepPercent = 50;
        int prevProgress = 0;
        var bgWorker = sender as BackgroundWorker;
        // Forwards progress from ExportMandator and its helpers straight to the BackgroundWorker,
        // which raises ProgressChanged for the wait window.
        ProgressChangedEventHandler eventHandler = delegate(object sender2, ProgressChangedEventArgs args)
        {
            bgWorker.ReportProgress(args.ProgressPercentage, args.UserState);
            prevProgress = args.ProgressPercentage;
        };

        ExportMandator(mandator, Path.GetDirectoryName(exportFilePath), mandPassword, eventHandler, worker);

        // A missing number counts as 0, i.e. Mand000.
        string mandDir = GetMandatorDirectory(mandator.Number.GetValueOrDefault());
        // Zip password derived by Cryptor from fixed constants, then passed through EncryptString
        // when assigned below. Import_DoWork computes the same two steps in one expression, and
        // both must stay identical for exported files to open.
        string epasZipPassword = Cryptor.Encrypt("MelbeTra", "MelbeTra", "MelbeTra", "SHA1", 13, "MelbeTra".PadRight(16), 256);
        using (ZipFile zFile = new ZipFile())
        {
          // Setting Cancel in the SaveProgress event stops Save when the worker is cancelled; the
          // CancellationPending check after the try then marks the run as cancelled.
          zFile.SaveProgress +=
            (zipSender, eventArgs) =>
            {
              if (worker.CancellationPending) {
                eventArgs.Cancel = true;
              }
            };
          zFile.Name = selectedFileName;
          // Temporary files of the zip library go to the application's prepared temp folder.
          zFile.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
          zFile.Encryption = EncryptionAlgorithm.WinZipAes128;
          zFile.Password = Cryptor.EncryptString(epasZipPassword);

          // Add database and xml
          zFile.AddFile(exportFilePath, "");
          // Entry names matter to the import: it looks up PmUserData.sqlite at the root, where the
          // database file is added above with an empty directory name, and MandatorInfo.xml by
          // name.
          zFile.AddEntry("MandatorInfo.xml", xmlText);

          // Add data of mandator
          if (Directory.Exists(mandDir)) {
            // A mandator without a data directory exports no MandatorData entries, so the import
            // creates nothing inside the new mandator directory.
            zFile.AddDirectory(mandDir, MandatorDataZipPath);
          }
          zFile.Save();
        }
      }
      catch (Exception ex) {   // export failed
        // Any exception lands here, including one thrown by a cancellation check. SwitchInternal
        // restores the application database, because a helper may have failed between
        // SwitchExternal and SwitchInternal.
        Utilities.LogException(ex);
        SwitchInternal();
        // remove a partially written export file
        if (File.Exists(selectedFileName)) File.Delete(selectedFileName);

        // A pending cancellation is reported as cancelled rather than as an error, so the
        // completion handler shows no message.
        if (worker.CancellationPending) {
          e.Cancel = true;
        }
        else {
          e.Result = new ExMandatorImportFeedback(true, Exceptions.ToUserText(ex));
        }

        return;
      }
      finally
      {
        if (File.Exists(exportFilePath))
        {
          File.Delete(exportFilePath);
        }
      }

      // Catches a cancellation that did not throw, for example one that only stopped the zip save.
      if (worker.CancellationPending) {
        e.Cancel = true;
        return;
      }

      // On success the feedback message is the zip path, which the completion handler formats into
      // ExportFileCreated.
      e.Result = new ExMandatorImportFeedback(false, selectedFileName);
    }

    /// <summary>
    /// Runs after Export_DoWork. It handles an exception that escaped DoWork, then a cancellation,
    /// then a normal result; only the first and last lead to a message. The wait window closes
    /// before any message box. In every case the dialog is re-enabled and the entire-database lock
    /// is released.
    /// </summary>
    private void Export_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)  {   // after OnDoWork()
      ExMandatorImportFeedback fb = null;

      if (e.Error != null) {   // exception
        // problem during run
        LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Error, LogManager.LogType.Database, e.Error);
        fb = new ExMandatorImportFeedback (true, Exceptions.ToUserText (e.Error));
      } else if (e.Cancelled) {   // user cancelled
        LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Info, LogManager.LogType.Database, "Export was cancelled.");
      } else {   // everything fine
        fb = (ExMandatorImportFeedback)e.Result;
      }

      wndWait.Close();

      if (fb != null) {   // user not cancelled
        if (!fb.error) {   // zip was created successfully
          MessageBox.Show (this, String.Format (Strings.ExportFileCreated, fb.message),
                           Strings.Exporting, MessageBoxButtons.OK, MessageBoxIcon.Information);
        } else {   // error
          MessageBox.Show (this, String.Format (Strings.ExportFileCreationFailed, fb.message),
                           Strings.Exporting, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }

      this.Enabled = true;
      Unlock(ref dbLock);
    }

    /// <summary>
    /// This SQLite database is already in used and hence migrated at WFInit. However, the 
    /// database may be located in a different directory than UserContext.Instance.RootDataPath, so we
    /// have to migrate it manually.
    /// </summary>
    /// <param name="dbPath">Path to the (external) database</param>
    /// <param name="dbPassword">Password of the external database</param>
    /// <param name="worker">Worker</param>
    private void MigrateDBIfRequired(string dbPath, string dbPassword, ICancelableWorker worker) {
      worker.CheckCancellationPending();

      // An empty path leaves the connection alone. Otherwise both external fields are overwritten;
      // ExportMandator and ImportSQLiteData set them again before use.
      if (!string.IsNullOrEmpty(dbPath))
      {
        externalSqliteDbPath = dbPath;
        externalSqliteDbPassword = dbPassword;

        SwitchExternal();
        try
        {
          int expectedDBVersion = DalUserData.Migration.MigratePmUserData.ExpectedVersion();
          int dbVersion = DalUserData.Version.GetMajorVersion();
          // Only older databases are migrated. Major version 5 against an expected 7 migrates from
          // 5, while a newer file is left as it is.
          if (dbVersion < expectedDBVersion) {
            DalUserData.Migration.MigratePmUserData.MigrateDatabase(dbVersion, worker);
          }
        }
        catch (Exception ex) {
          // A failed migration is logged and swallowed, and the export or import then continues on
          // the unmigrated database.
          LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Error, LogManager.LogType.Database, "Migrating database " + dbPath + " failed.", ex);
        }
        finally {
          // Return to the application database whether or not migration succeeded.
          SwitchInternal();
        }
      }
    }

    /// <summary>
    /// Add database connection
    /// </summary>
    private void SwitchExternal()
    {
      // SpecialDbPath and SpecialDbPassword are static on DalDBManager. The code here builds every
      // entity that must address the external file between SwitchExternal and SwitchInternal,
      // using the field values set beforehand, so the two calls must stay paired.
      DalShared.DalDBManager.SpecialDbPath = externalSqliteDbPath;
      DalShared.DalDBManager.SpecialDbPassword = externalSqliteDbPassword;
    }

    /// <summary>
    /// Add user database connection
    /// </summary>
    private static void SwitchInternal()
    {
      // Clearing both static values points DalDBManager back at the application database. The
      // method is static because it needs no instance state, and Export_DoWork's catch calls it to
      // undo a switch left open by a failed helper.
      DalShared.DalDBManager.SpecialDbPath = null;
      DalShared.DalDBManager.SpecialDbPassword = null;
    }

    /// <summary>
    /// Copies every row belonging to the mandator into the external database at dbPath, parents
    /// before children, so that columnValueMapping already holds a parent's key when a child
    /// referencing it is copied. Progress is split into 32 steps of 3.125 percent: main categories
    /// 0 to 6.25, cost centres to 9.375 and accounts to 31.25. Category rules, beneficiaries,
    /// booking texts, finance links and settings take one step each. Payments run 46.875 to 78.125,
    /// e-documents to 93.75 and planned transactions to 100. The shared fields are cleared at the
    /// end, but not when an exception leaves early.
    /// </summary>
    private void ExportMandator(Mandator mandator, string dbPath, string dbPassword, ProgressChangedEventHandler eventHandler, ICancelableWorker worker) {
      worker.CheckCancellationPending();

      Utilities.LogUserInfo(Strings.ExportingMandatorData);

      externalSqliteDbPath = dbPath;
      externalSqliteDbPassword = dbPassword;
      importExportMandatorId = mandator.MandatorId.Value;

      columnValueMapping = new ColumnValueMapping();

      eventHandler(null, new ProgressChangedEventArgs(0, Strings.ExportingMandatorData));

      // The mandator row is written first, so ExportEntity records its key mapping before the
      // AccountPerMandator rows look up MandatorId.
      ExportEntity(mandator);
      int currentImportStep = 0;

      var exportProgressWrapper2 = new ProgressHandlerWrapper (eventHandler, 0, 6.25);
      // Each main category is followed by its own categories. These are passed without a progress
      // wrapper, so only the outer loop reports.
      ExportCollection(new MainCategoryCollection(KindOfDB.UserData), worker, exportProgressWrapper2, mainCategory => {
        ExportCollection(((MainCategory) mainCategory).CategoryCollectionByMainCategoryId, worker, null);
      });

      currentImportStep += 2;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      exportProgressWrapper2.ProgressSlice = 3.125;
      ExportCollection(new CostCenterCollection(KindOfDB.UserData), worker, exportProgressWrapper2);

      currentImportStep += 1;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      exportProgressWrapper2.ProgressSlice = 21.875;
      // Yields the ids of the accounts actually exported. Payments, e-documents and planned
      // transactions below skip rows that belong to any other account.
      ExportAccounts(exportProgressWrapper2.HandleProgress, worker, out var exportedAccountIds);

      currentImportStep += 7;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      exportProgressWrapper2.ProgressSlice = 3.125;
      ExportCollection(new CategoryRouleCollection(KindOfDB.UserData), worker, exportProgressWrapper2);

      currentImportStep += 1;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      ExportCollection(new BeneficiaryCollection(KindOfDB.UserData), worker, exportProgressWrapper2);

      currentImportStep += 1;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      ExportCollection(new BookingTextCollection(KindOfDB.UserData), worker, exportProgressWrapper2);

      currentImportStep += 1;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      ExportCollection(new FinanceLinksCollection(KindOfDB.UserData), worker, exportProgressWrapper2);

      currentImportStep += 1;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      ExportCollection(new SettingsCollection(KindOfDB.UserData), worker, exportProgressWrapper2);

      currentImportStep += 1;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      exportProgressWrapper2.ProgressSlice = 31.25;
      ExportPayments(exportProgressWrapper2.HandleProgress, worker, exportedAccountIds);

      currentImportStep += 10;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      exportProgressWrapper2.ProgressSlice = 15.625;
      ExportEDocuments(exportProgressWrapper2.HandleProgress, worker, exportedAccountIds);

      currentImportStep += 5;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;
      exportProgressWrapper2.ProgressSlice = 6.25;
      // Planned transactions are kept only for exported accounts. Their descriptions are written
      // after each parent, through the same wrapper.
      ExportCollection(new PlannedTransactionCollection(KindOfDB.UserData), worker, exportProgressWrapper2, 
        plannedTransaction => {
          ExportCollection(((PlannedTransaction)plannedTransaction).PlannedTransactionDescriptionCollectionByPlannedTransactionId, worker, exportProgressWrapper2);
        },
        plannedTransaction => exportedAccountIds.Contains(((PlannedTransaction) plannedTransaction).AccountId.Value));

      currentImportStep += 2;
      exportProgressWrapper2.StartProgress = currentImportStep * 3.125;

      // Resets the shared state so a later run starts clean.
      externalSqliteDbPath = null;
      externalSqliteDbPassword = null;
      importExportMandatorId = 0;
      columnValueMapping = null;
    }

    /// <summary>
    /// Writes payment lists, payments with their pain records and pay-payments, then EBPP payments,
    /// into the external database. Lists take 20 percent, payments 70 and EBPP payments 10, each
    /// wrapper starting at the Progress of the previous one. Pain001 B-levels and files and pain002
    /// files can be shared by several C-levels, so the HashSets write each of them once, always
    /// before the row that references it.
    /// </summary>
    private void ExportPayments(ProgressChangedEventHandler eventHandler, ICancelableWorker worker, HashSet<Guid> exportedAccountIds) {
      worker.CheckCancellationPending();
      Utilities.LogUserInfo(Strings.ExportingPayments);

      var exportProgressWrapper1 = new ProgressHandlerWrapper(eventHandler, 0, 20);
      ExportCollection(new PaymentListCollection(KindOfDB.UserData), worker, exportProgressWrapper1, paymentList => {
        // A list item is skipped when it carries the AccountId of an account that was not
        // exported. Items without that column are always kept.
        ExportCollection(((PaymentList)paymentList).PaymentListItemCollectionByPaymentListId, worker, null,
          null, tmpPaymentList => !tmpPaymentList.ContainsColumn("AccountId") || exportedAccountIds.Contains(((PaymentListItem) tmpPaymentList).AccountId.Value));
      });

      // A single counting query tells whether the pain tables have rows at all, so payments skip
      // their per-payment pain lookups when they do not.
      Pain001CLevelQuery pain001UserQuery = new Pain001CLevelQuery();
      DalShared.DalDBManager.SetConnectionString(pain001UserQuery.es2.Connection, KindOfDB.UserData, DbOpenMode.ReadOnly);
      pain001UserQuery.es.CountAll = true;
      bool hasPain = Convert.ToInt32(pain001UserQuery.ExecuteScalar()) > 0;
      HashSet<Guid> exportedPain002Status = new HashSet<Guid>();
      HashSet<Guid> exportedPain002Files = new HashSet<Guid>();
      HashSet<Guid> exportedPain001BLevel = new HashSet<Guid>();
      HashSet<Guid> exportedPain001Files = new HashSet<Guid>();

      var exportProgressWrapper2 = new ProgressHandlerWrapper(eventHandler, exportProgressWrapper1.Progress, 70);
      ExportCollection(new PaymentCollection(KindOfDB.UserData), worker, exportProgressWrapper2, payment =>
      {
        if (hasPain) {
          // Pain001 C-levels of each payment. The pre-add function writes the parent B-level and
          // its file first; the post-add action then writes the pain002 statuses.
          ExportCollection(((Payment) payment).Pain001CLevelCollectionByPaymentId, worker, null, pain001CLevelEntity => {
            Pain001CLevel pain001CLevel = (Pain001CLevel)pain001CLevelEntity;
            ExportCollection(pain001CLevel.Pain002StatusCollectionByPain001CLevelId, worker, null, null, pain002StatusEntity => {
              Pain002Status pain002Status = (Pain002Status)pain002StatusEntity;
              if (!exportedPain002Status.Contains(pain002Status.Pain002StatusId.Value))
              {
                // A pain002 file is written before the first status that references it, and never
                // twice.
                if (Utilities.GuidIsDefined(pain002Status.Pain002FileId))
                {
                  if (!exportedPain002Files.Contains(pain002Status.Pain002FileId.Value))
                  {
                    Pain002File pain002File = new Pain002File(KindOfDB.UserData);
                    pain002File.LoadByPrimaryKey(pain002Status.Pain002FileId.Value);
                    ExportEntity(pain002File);

                    exportedPain002Files.Add(pain002Status.Pain002FileId.Value);
                  }
                }

                exportedPain002Status.Add(pain002Status.Pain002StatusId.Value);
              }

              return true;
            });
          }, pain001CLevelEntity => {
            // Runs before each C-level is exported. It writes the B-level, preceded by its pain001
            // file when that file is new, and returns true so the C-level itself is exported.
            Pain001CLevel pain001CLevel = (Pain001CLevel) pain001CLevelEntity;
            if (!exportedPain001BLevel.Contains(pain001CLevel.Pain001BLevelId.Value))
            {
              Pain001BLevel pain001BLevel = new Pain001BLevel(KindOfDB.UserData);
              pain001BLevel.LoadByPrimaryKey(pain001CLevel.Pain001BLevelId.Value);
              if (!exportedPain001Files.Contains(pain001BLevel.Pain001FileId.Value))
              {
                Pain001File pain001File = new Pain001File(KindOfDB.UserData);
                pain001File.LoadByPrimaryKey(pain001BLevel.Pain001FileId.Value);
                ExportEntity(pain001File);

                exportedPain001Files.Add(pain001BLevel.Pain001FileId.Value);
              }

              ExportEntity(pain001BLevel);
              exportedPain001BLevel.Add(pain001CLevel.Pain001BLevelId.Value);
            }

            return true;
          });
        }

        // Pay-payments of each payment are written after the payment itself.
        ExportCollection(((Payment)payment).PayPaymentCollectionByPaymentId, worker, null);
      }, payment => exportedAccountIds.Contains(((Payment) payment).AccountId.Value));

      var exportProgressWrapper3 = new ProgressHandlerWrapper(eventHandler, exportProgressWrapper2.Progress, 10);
      ExportCollection(new EbppPaymentCollection(KindOfDB.UserData), worker, exportProgressWrapper3);
    }

    /// <summary>
    /// Exports every account the mandator can see. The target EsrFile and Category collections are
    /// opened on the external database, so ESR files are deduplicated across all accounts and
    /// transaction descriptions can be checked against the categories already exported. Each
    /// account gets an equal share of progress: 4 accounts give 25 percent each, with StartProgress
    /// 0, 25, 50 and 75. Any exception is wrapped in InvalidDataException.
    /// </summary>
    private void ExportAccounts(ProgressChangedEventHandler eventHandler, ICancelableWorker worker, out HashSet<Guid> exportedAccountIds) {
      worker.CheckCancellationPending();
      exportedAccountIds = new HashSet<Guid>();

      try {
        AccountCollection accounts = Account.GetFilteredCollection(importExportMandatorId, false, true);
        if (accounts != null) {
          SwitchExternal();
          EsrFileCollection exportedEsrFiles = new EsrFileCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
          CategoryCollection exportedCategories = new CategoryCollection(KindOfDB.UserData);
          exportedCategories.LoadAll();
          SwitchInternal();

          double accountDelta = (double)100 / accounts.Count;
          var accountProgressWrapper = new ProgressHandlerWrapper(eventHandler, 0, accountDelta);
          int exportedAccounts = 0;

          foreach (Account account in accounts) {
            worker.CheckCancellationPending();
            // Each account is read from the application database in read-only mode. Its connection
            // name and string are later copied to the child rows it loads.
            DalShared.DalDBManager.SetConnectionString(account.es.Connection, KindOfDB.UserData, DbOpenMode.ReadOnly);
            
            ExportAccount(account, exportedEsrFiles, exportedCategories, accountProgressWrapper.HandleProgress, worker);
            exportedAccountIds.Add(account.AccountId.Value);
            exportedAccounts++;
            accountProgressWrapper.StartProgress = exportedAccounts * accountDelta;
          }

          // Saves the ESR files still pending; ExportEsrStatements already saves after every
          // account.
          exportedEsrFiles.Save();
        }
        else {
          eventHandler(null, new ProgressChangedEventArgs(100, null));
        }

      }
      catch (Exception ex) {
        throw new InvalidDataException("Accounts can't be exported", ex);
      }
    }

    /// <summary>
    /// Exports one account. The account row is always written, but its AccountPerMandator binding,
    /// transactions and ESR statements are written only when the account is bound to the exported
    /// mandator. The binding is recreated in the external database with a new id, the mapped
    /// MandatorId, the exported AccountId and the activity flag read from the source beforehand.
    /// </summary>
    private void ExportAccount(Account account, EsrFileCollection exportedEsrFiles, CategoryCollection exportedCategories, ProgressChangedEventHandler eventHandler, ICancelableWorker worker) {
      worker.CheckCancellationPending();
      Utilities.LogUserInfo(Strings.ExportingAccount, BuildAccountDescription(account));
      eventHandler(null, new ProgressChangedEventArgs(0, null));

      // Export account but don't set active flag now, because e.g. banca viva accounts has 
      // the same number but is actually different. Set active flag in next step.
      bool accountActive = account.IsActive(importExportMandatorId);
      // True when at least one binding of this account names the exported mandator.
      bool exportAccounts = account.AccountPerMandatorCollectionByAccountId.Count(entity => entity.MandatorId == importExportMandatorId) > 0;
      Account exportedAccount = (Account)ExportEntity(account);
      if (exportAccounts) {
        SwitchExternal();
        AccountPerMandator accountPerMandator = new AccountPerMandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
        accountPerMandator.AccountPerMandatorId = Guid.NewGuid();
        accountPerMandator.MandatorId = (int?)columnValueMapping.Map("MandatorId", importExportMandatorId);
        accountPerMandator.AccountId = exportedAccount.AccountId;
        accountPerMandator.Active = accountActive;
        accountPerMandator.Save();
        SwitchInternal();
      }

      if (exportAccounts) {
        ExportAccountTransactions(account, exportedCategories, eventHandler, worker);
  
        ExportEsrStatements(account, exportedEsrFiles, worker);
      }

      eventHandler(null, new ProgressChangedEventArgs(100, null));
    }

    /// <summary>
    /// Copies all transactions of the account, with their details, images and descriptions, into
    /// collections on the external database and saves each table in one batch at the end. Progress
    /// is per transaction: the 3rd of 8 reports Convert.ToInt32(37.5), which rounds to even and
    /// gives 38.
    /// </summary>
    private void ExportAccountTransactions(Account account, CategoryCollection exportedCategories, ProgressChangedEventHandler eventHandler, ICancelableWorker worker) {
      worker.CheckCancellationPending();
      Utilities.LogUserInfo(Strings.ExportingAccountTransactions);

      SwitchExternal();
      AccountTransactionCollection exportedAccountTransactions = new AccountTransactionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      AccountTransactionDetailCollection exportedAccountTransactionDetails = new AccountTransactionDetailCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      AccountTransactionImageCollection exportedAccountTransactionImages= new AccountTransactionImageCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      AccountTransactionDescriptionCollection exportedAccountTransactionDescriptions = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      SwitchInternal();

      if (eventHandler != null) {
        eventHandler(null, new ProgressChangedEventArgs(0, null));
      }

      int currentAccountTransaction = 0;
      foreach (AccountTransaction accountTransaction in account.AccountTransactionCollectionByAccountId) {
        worker.CheckCancellationPending();

        // Export must work on original connection
        accountTransaction.es.Connection.Name = account.es.Connection.Name;
        accountTransaction.es.Connection.ConnectionString = account.es.Connection.ConnectionString;

        SwitchExternal();
        AccountTransaction exportedAccountTransaction = new AccountTransaction(KindOfDB.UserData, DbOpenMode.ReadWrite);
        CopyEntityValues(accountTransaction, exportedAccountTransaction);
        exportedAccountTransactions.Add(exportedAccountTransaction);
        SwitchInternal();

        // Export details
        AddAccountTransactionDetails(accountTransaction, exportedAccountTransactionDetails, worker);

        // Export images
        AddAccountTransactionImage(accountTransaction, exportedAccountTransactionImages, worker);

        // Export description (e.g. user categories)
        AddAccountTransactionDescription(accountTransaction, exportedCategories, exportedAccountTransactionDescriptions, worker);
      
        currentAccountTransaction++;
        if (eventHandler != null)
          eventHandler(null, new ProgressChangedEventArgs(Convert.ToInt32(currentAccountTransaction * 100d / account.AccountTransactionCollectionByAccountId.Count), null));
      }

      // Transactions are saved before the details, images and descriptions that reference them.
      exportedAccountTransactions.Save();
      exportedAccountTransactionDetails.Save();
      exportedAccountTransactionImages.Save();
      exportedAccountTransactionDescriptions.Save();
      if (eventHandler != null) {
        eventHandler(null, new ProgressChangedEventArgs(100, null));
      }
    }

    /// <summary>
    /// Export overload: adds a copy of each detail of the transaction to the shared collection,
    /// which ExportAccountTransactions saves later.
    /// </summary>
    private void AddAccountTransactionDetails(AccountTransaction accountTransaction, AccountTransactionDetailCollection exportedAccountTransactionDetails, ICancelableWorker worker) {
      foreach (AccountTransactionDetail accountTransactionDetail in accountTransaction.AccountTransactionDetailCollectionByAccountTransactionId) {
        worker.CheckCancellationPending();

        // Child rows are read through the same connection as their transaction, which is the
        // application database.
        accountTransactionDetail.es.Connection.Name = accountTransaction.es.Connection.Name;
        accountTransactionDetail.es.Connection.ConnectionString = accountTransaction.es.Connection.ConnectionString;

        SwitchExternal();
        AccountTransactionDetail exportedAccountTransactionDetail = new AccountTransactionDetail(KindOfDB.UserData, DbOpenMode.ReadWrite);
        SwitchInternal();

        CopyEntityValues(accountTransactionDetail, exportedAccountTransactionDetail);
        exportedAccountTransactionDetails.Add(exportedAccountTransactionDetail);
      }
    }

    private void AddAccountTransactionImage(AccountTransaction accountTransaction, AccountTransactionImageCollection exportedAccountTransactionImages, ICancelableWorker worker) {
      foreach (AccountTransactionImage accountTransactionImage in accountTransaction.AccountTransactionImageCollectionByAccountTransactionId) {
        worker.CheckCancellationPending();

        accountTransactionImage.es.Connection.Name = accountTransaction.es.Connection.Name;
        accountTransactionImage.es.Connection.ConnectionString = accountTransaction.es.Connection.ConnectionString;

        SwitchExternal();
        AccountTransactionImage exportedAccountTransactionImage = new AccountTransactionImage(KindOfDB.UserData, DbOpenMode.ReadWrite);
        SwitchInternal();

        CopyEntityValues(accountTransactionImage, exportedAccountTransactionImage);
        exportedAccountTransactionImages.Add(exportedAccountTransactionImage);
      }
    }

    /// <summary>
    /// Copies a description only when it refers to a category already in exportedCategories.
    /// Descriptions without a category are dropped too, because GuidIsDefined must be true.
    /// </summary>
    private void AddAccountTransactionDescription(AccountTransaction accountTransaction, CategoryCollection exportedCategories, AccountTransactionDescriptionCollection exportedAccountTransactionDescriptions, ICancelableWorker worker) {
      foreach (AccountTransactionDescription accountTransactionDescription in accountTransaction.AccountTransactionDescriptionCollectionByAccountTransactionId) {
        worker.CheckCancellationPending();

        accountTransactionDescription.es.Connection.Name = accountTransaction.es.Connection.Name;
        accountTransactionDescription.es.Connection.ConnectionString = accountTransaction.es.Connection.ConnectionString;

        // Don't export link to non-exported categories
        if (Utilities.GuidIsDefined(accountTransactionDescription.CategoryId) && exportedCategories.Count(exportedCategory => exportedCategory.CategoryId.Value == accountTransactionDescription.CategoryId.Value) > 0) {
          SwitchExternal();
          AccountTransactionDescription exportedAccountTransactionDescription = new AccountTransactionDescription(KindOfDB.UserData, DbOpenMode.ReadWrite);
          CopyEntityValues(accountTransactionDescription, exportedAccountTransactionDescription);
          exportedAccountTransactionDescriptions.Add(exportedAccountTransactionDescription);
          SwitchInternal();
        }
      }
    }

    /// <summary>
    /// Copies the ESR statements of one account. An ESR file referenced by a statement is added to
    /// exportedEsrFiles unless a file with the same id is already there, so files shared between
    /// accounts appear once. Files are saved before statements so the statements' references
    /// resolve.
    /// </summary>
    private void ExportEsrStatements(Account account, EsrFileCollection exportedEsrFiles, ICancelableWorker worker) {
      Utilities.LogUserInfo(Strings.ExportingESR, BuildAccountDescription(account));
      SwitchExternal();
      EsrStatementCollection exportedEsrStatements = new EsrStatementCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      SwitchInternal();

      foreach (EsrStatement esrStatement in account.EsrStatementCollectionByAccountId) {
        worker.CheckCancellationPending();

        esrStatement.es.Connection.Name = account.es.Connection.Name;
        esrStatement.es.Connection.ConnectionString = account.es.Connection.ConnectionString;

        // Export corresponding file, if not yet exported
        if (Utilities.GuidIsDefined(esrStatement.EsrFileId)) {
          if (exportedEsrFiles.Count(checkFile => checkFile.EsrFileId.Value == esrStatement.EsrFileId.Value) <= 0)
          {
            // Loaded while still on the application database; the copy is built after switching.
            EsrFile esrFile = new EsrFile(KindOfDB.UserData);
            esrFile.LoadByPrimaryKey(esrStatement.EsrFileId.Value);

            SwitchExternal();
            EsrFile exportEsrFile = new EsrFile(KindOfDB.UserData, DbOpenMode.ReadWrite);
            CopyEntityValues(esrFile, exportEsrFile);
            exportedEsrFiles.Add(exportEsrFile);
            SwitchInternal();
          }
        }

        SwitchExternal();
        EsrStatement exportedEsrStatement = new EsrStatement(KindOfDB.UserData, DbOpenMode.ReadWrite);
        CopyEntityValues(esrStatement, exportedEsrStatement);
        exportedEsrStatements.Add(exportedEsrStatement);
        SwitchInternal();
      }

      worker.CheckCancellationPending();

      exportedEsrFiles.Save();
      exportedEsrStatements.Save();
    }

    /// <summary>
    /// Exports e-document nodes in the first 20 percent, and packages with their documents and
    /// files in the remaining 80. A document is kept only if its account and node, when set, were
    /// exported. A document file first writes the EDocFile it points to, once per file id.
    /// </summary>
    private void ExportEDocuments(ProgressChangedEventHandler eventHandler, ICancelableWorker worker, HashSet<Guid> exportedAccountIds)
    {
      Utilities.LogUserInfo(Strings.ExportingEDocuments);

      // Export nodes
      var exportProgressWrapper = new ProgressHandlerWrapper(eventHandler, 0, 20);
      HashSet<Guid> exportedENodeIds = new HashSet<Guid>();
      ExportEDocNodes(new EDocNodeCollection(KindOfDB.UserData), worker, exportProgressWrapper, exportedAccountIds, exportedENodeIds);

      // Documents and corresponding files
      HashSet<Guid> exportedDocFiles = new HashSet<Guid>();
      Func<EntitySpaces.Core.esEntity, bool> eDocDocumentFilePreAddAction = docFile => {
        EDocDocumentFile eDocDocumentFile = (EDocDocumentFile) docFile;
        if (Utilities.GuidIsDefined(eDocDocumentFile.FileId))
        {
          if (!exportedDocFiles.Contains(eDocDocumentFile.FileId.Value))
          {
            // Constructed outside SwitchExternal, so it loads from the application database;
            // ExportEntity then writes a copy to the external one.
            EDocFile exportFile = new EDocFile(KindOfDB.UserData, DbOpenMode.ReadWrite);
            exportFile.LoadByPrimaryKey(eDocDocumentFile.FileId.Value);

            ExportEntity(exportFile);
            exportedDocFiles.Add(eDocDocumentFile.FileId.Value);
          }
        }

        return true;
      };
      Func<EntitySpaces.Core.esEntity, bool> eDocDocumentPreAddAction = document => {
        EDocDocument eDocDocument = (EDocDocument) document;
        return ((!Utilities.GuidIsDefined(eDocDocument.AccountId) || exportedAccountIds.Contains(eDocDocument.AccountId.Value)) 
                && (!Utilities.GuidIsDefined(eDocDocument.NodeId) || exportedENodeIds.Contains(eDocDocument.NodeId.Value)));
      };

      exportProgressWrapper.ProgressSlice = 80;
      exportProgressWrapper.StartProgress = 20;
      ExportCollection(new EDocPackageCollection(KindOfDB.UserData), worker, exportProgressWrapper,
        package => {
          ExportCollection(((EDocPackage) package).EDocDocumentCollectionByPackageId, worker, null,
            doc => {
              ExportCollection(((EDocDocument) doc).EDocDocumentFileCollectionByDocumentId, worker, null, null, eDocDocumentFilePreAddAction);
            }, eDocDocumentPreAddAction);
        });
    }

    /// <summary>
    /// Export all mandator relevant EDocNodes. This method also filters the nodes to exclude them
    /// from export if they're associated with an account that is not exported.
    /// </summary>
    /// <param name="collection">EDocNode collection</param>
    /// <param name="worker">Cancelable worker</param>
    /// <param name="progressWrapper">Progress handler</param>
    /// <param name="exportedAccountIds">Identifiers of exported accounts</param>
    /// <param name="exportedEDocNodeIds">List of identifiers of exported ENodes</param>
    private void ExportEDocNodes(EDocNodeCollection collection, ICancelableWorker worker, ProgressHandlerWrapper progressWrapper, HashSet<Guid> exportedAccountIds, HashSet<Guid> exportedEDocNodeIds) {
      worker.CheckCancellationPending();

      if (progressWrapper != null)
        progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(0, null));

      // An empty table jumps straight to 100 percent.
      if (collection.LoadAll())
      {
        // Collect all relevant node ids and store them, because we have to insert first the parents and then the children
        int nodeCount = 0, exportedNodeCount = 0;
        Queue<EDocNode> nodesToExport = new Queue<EDocNode>();
        foreach (EDocNode node in collection) {
          worker.CheckCancellationPending();

          // Don't export nodes which refer to an account which doesn't exist in the export database 
          if (Utilities.GuidIsDefined(node.AccountId)) {
            if (!exportedAccountIds.Contains(node.AccountId.Value)) {
              continue;
            }
          }

          // Export database of original connection
          node.es.Connection.Name = collection.es.Connection.Name;
          node.es.Connection.ConnectionString = collection.es.Connection.ConnectionString;

          int? mandatorId = node.MandatorId;
          // Nodes without a mandator are shared and exported with every mandator.
          if (!mandatorId.HasValue || mandatorId.Value == importExportMandatorId) {
            nodesToExport.Enqueue(node);
            nodeCount++;
          }
        }

        HashSet<Guid> exportedNodeIds = new HashSet<Guid>();
        // Counts how many more deferrals are allowed before the remaining nodes are judged
        // parentless: each deferral decrements it and each export resets it to the queue length.
        // For a queue B(parent C), C(parent A), A(root), B and C are deferred (3 down to 1) and A
        // is exported (reset to 2). B is deferred again (1), C is exported (reset to 1), then B is
        // exported and the queue is empty.
        int numExportedNodesPerPass = nodesToExport.Count;
        while (nodesToExport.Count > 0 && numExportedNodesPerPass > 0) {
          EDocNode node = nodesToExport.Dequeue();
          Guid? parentId = node.ParentId;

          // Export parents first
          if (Utilities.GuidIsDefined(parentId) && !exportedNodeIds.Contains(parentId.Value)) {
            nodesToExport.Enqueue(node);
            numExportedNodesPerPass--;
            continue;
          }
          numExportedNodesPerPass = nodesToExport.Count;

          // Only ids of exported nodes are recorded; documents and child nodes are checked against
          // them.
          if (Utilities.GuidIsDefined(node.NodeId)) {
            exportedNodeIds.Add(node.NodeId.Value);
            exportedEDocNodeIds.Add(node.NodeId.Value);
          }

          ExportEntity(node);
          exportedNodeCount++;
          if (progressWrapper != null)
            progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(Convert.ToInt32(100d * exportedNodeCount / nodeCount), null));
        }

        // Remove unknown parents (= erroneous parent references) of remaining nodes and export them
        if (nodesToExport.Count > 0)
        {
          // The nodes left over point at a parent that was filtered out or never existed, or they
          // form a cycle. They are exported as roots.
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.Database, "Found EDocNodes which have an unknown parent. Ignore parent-references. Count: " + nodesToExport.Count.ToString());
          foreach (EDocNode node in nodesToExport) {
            node.ParentId = null;
            ExportEntity(node);
            exportedEDocNodeIds.Add(node.NodeId.Value);
          }
        }
      }
      else {
        if (progressWrapper != null)
          progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(100, null));
      }
    }

    /// <summary>
    /// Generic exporter: loads the whole table from the application database and writes each row
    /// whose MandatorId is null or equal to importExportMandatorId. preAddFunction may veto a row
    /// or write its parents first; postAddAction runs after the row is written and handles child
    /// tables. Progress counts the mandator's rows handled, vetoed ones included, against the
    /// number of rows loaded.
    /// </summary>
    private void ExportCollection(esEntityCollectionBase collection, ICancelableWorker worker, ProgressHandlerWrapper progressWrapper = null, Action<esEntity> postAddAction = null, Func<esEntity, bool> preAddFunction = null) {
      worker.CheckCancellationPending();

      if (progressWrapper != null)
        progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(0, null));

      if (collection.LoadAll())
      {
        int exportedEntities = 0;
        foreach (esEntity entity in collection) {
          worker.CheckCancellationPending();

          // Export entities of original connection (the one currently in use)
          entity.es.Connection.Name = collection.es.Connection.Name;
          entity.es.Connection.ConnectionString = collection.es.Connection.ConnectionString;

          // A null MandatorId counts as shared, and the row is exported.
          int? entityMandatorId = (int?) entity.GetColumn("MandatorId");

          // Export only relevant ones
          if (!entityMandatorId.HasValue || entityMandatorId.Value == importExportMandatorId) {
            bool performStdExport = true;

            // Allow export-filter
            if (preAddFunction != null) {
              performStdExport = preAddFunction(entity);
            }

            if (performStdExport) {
              ExportEntity(entity);

              if (postAddAction != null) {
                postAddAction(entity);
              }
            }
            
            exportedEntities++;
            if (progressWrapper != null)
              progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(Convert.ToInt32(100d * exportedEntities / collection.Count), null));
          }
        }
      }
      else {
        if (progressWrapper != null)
          progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(100, null));
      }
    }

    /// <summary>
    /// Writes a copy of the entity into the external database and returns the copy. The copy is
    /// built while switched to the external database, with its Guid and integer columns already
    /// mapped by CopyEntityValues. The primary key, taken as the first metadata column, is read
    /// before and after Save and recorded in columnValueMapping, so later children referencing the
    /// old key receive the new one. If Save throws, the switch stays external until a caller's
    /// catch calls SwitchInternal.
    /// </summary>
    private esEntity ExportEntity(esEntity entity) {
      SwitchExternal();
      esEntity exportEntity = DuplicateEntity(entity);

      string pkCol = exportEntity.es.Meta.Columns[0].Name;
      object oldPkVal = DalDBManager.GetProperty(exportEntity, pkCol);
      exportEntity.Save();
      object newPkVal = DalDBManager.GetProperty(exportEntity, pkCol);
      
      if (newPkVal != oldPkVal) {
        columnValueMapping.Add(pkCol, oldPkVal, newPkVal);
      }

      SwitchInternal();
      return exportEntity;
    }

    /// <summary>
    /// Variant of ExportAccounts that also writes the booked transactions of every account as ISO
    /// 20022 camt.053 files through ExportCamt053Handler. Each account gets its own file, named
    /// after the chosen file name with a running number.
    /// </summary>
    private void ExportAccountsToCamt053(ProgressChangedEventHandler eventHandler, ICancelableWorker worker, out HashSet<Guid> exportedAccountIds)
    {
      worker.CheckCancellationPending();
      exportedAccountIds = new HashSet<Guid>();

      try
      {
        AccountCollection accounts = Account.GetFilteredCollection(importExportMandatorId, false, true);
        if (accounts != null)
        {
          SwitchExternal();
          EsrFileCollection exportedEsrFiles = new EsrFileCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
          CategoryCollection exportedCategories = new CategoryCollection(KindOfDB.UserData);
          exportedCategories.LoadAll();
          SwitchInternal();

          double accountDelta = (double)100 / accounts.Count;

          ExportCamt053Handler handler = null;
          string filePath = saveFileDialog1.FileName;
          
          handler = new ExportCamt053Handler(filePath);
          
          Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.StatementDocument doc = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.StatementDocument();

          var accountProgressWrapper = new ProgressHandlerWrapper(eventHandler, 0, accountDelta);
          int exportedAccounts = 0;
          int fileIndex = 0;
          int deletedFileIndex = 0;
          string oldFileSuffix = string.Empty;
          string newFileSuffix = string.Empty;

          foreach (Account account in accounts)
          {
            worker.CheckCancellationPending();
            DalShared.DalDBManager.SetConnectionString(account.es.Connection, KindOfDB.UserData, DbOpenMode.ReadOnly);

            ExportAccountToCamt053(account, exportedEsrFiles, exportedCategories, accountProgressWrapper.HandleProgress, worker, handler, doc);
            exportedAccountIds.Add(account.AccountId.Value);
            exportedAccounts++;
            accountProgressWrapper.StartProgress = exportedAccounts * accountDelta;
            // EndOfFile finishes the file of this account; accountEmpty, read next, decides
            // whether the file is kept.
            handler.EndOfFile();

            // One file per account; drop files of accounts without statements
            oldFileSuffix = "_" + fileIndex.ToString() + ".";
            if (handler.accountEmpty) {
              if (File.Exists(filePath)) {
                File.Delete(filePath);
                deletedFileIndex = fileIndex;
              }
              else {
                fileIndex++;
              }
            }
            else {
              fileIndex++;
            }

            string previousFilePath = filePath;
            // Naming trace for a target a.camt: the first account writes a.camt, and when it is
            // non-empty fileIndex becomes 1. The path has no _0. yet, so each dot becomes _1. and
            // the next file is a_1.camt; after that, _1. is replaced by _2. and so on. When an
            // account's file is deleted as empty, deletedFileIndex equals fileIndex and the same
            // path is reused for the next account.
            if (deletedFileIndex != fileIndex) {
              newFileSuffix = "_" + fileIndex.ToString() + ".";
              if (filePath.IndexOf(oldFileSuffix) < 0) {
                filePath = previousFilePath.Replace(".", newFileSuffix);
              }
              else {
                filePath = previousFilePath.Replace(oldFileSuffix, newFileSuffix);
              }
            }
            handler = new ExportCamt053Handler(filePath);
          }

          // Ends the handler created for a following account that never comes, and removes its
          // file.
          handler.EndOfFile();
          if (File.Exists(filePath)) {
            File.Delete(filePath);
          }
        }
        else
        {
          eventHandler(null, new ProgressChangedEventArgs(100, null));
        }

      }
      catch (Exception ex)
      {
        throw new InvalidDataException("Accounts can't be exported", ex);
      }
    }
    /// <summary>
    /// camt.053 counterpart of ExportAccount. The account, binding and ESR export are the same, but
    /// transactions go through ExportAccountTransactionsCamt053 with the shared handler and
    /// document.
    /// </summary>
    private void ExportAccountToCamt053(Account account, EsrFileCollection exportedEsrFiles, CategoryCollection exportedCategories, ProgressChangedEventHandler eventHandler, ICancelableWorker worker,
      ExportCamt053Handler handler, Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.StatementDocument doc)
    {
      worker.CheckCancellationPending();
      Utilities.LogUserInfo(Strings.ExportingAccount, BuildAccountDescription(account));
      eventHandler(null, new ProgressChangedEventArgs(0, null));

      // Export account but don't set active flag now, because e.g. banca viva accounts has 
      // the same number but is actually different. Set active flag in next step.
      bool accountActive = account.IsActive(importExportMandatorId);
      bool exportAccounts = account.AccountPerMandatorCollectionByAccountId.Count(entity => entity.MandatorId == importExportMandatorId) > 0;
      Account exportedAccount = (Account)ExportEntity(account);
      if (exportAccounts)
      {
        SwitchExternal();
        AccountPerMandator accountPerMandator = new AccountPerMandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
        accountPerMandator.AccountPerMandatorId = Guid.NewGuid();
        accountPerMandator.MandatorId = (int?)columnValueMapping.Map("MandatorId", importExportMandatorId);
        accountPerMandator.AccountId = exportedAccount.AccountId;
        accountPerMandator.Active = accountActive;
        accountPerMandator.Save();
        SwitchInternal();
      }

      if (exportAccounts)
      {
        ExportAccountTransactionsCamt053(account, exportedCategories, eventHandler, worker, handler, doc);

        ExportEsrStatements(account, exportedEsrFiles, worker);
      }

      eventHandler(null, new ProgressChangedEventArgs(100, null));
    }

    /// <summary>
    /// Writes the booked transactions of one account to the camt.053 handler. The newest booked
    /// transaction supplies the document's creation date, and the document is written once. The
    /// oldest transaction then opens the statement with its opening balance, the account's current
    /// balance becomes the closing balance, and every transaction becomes a booked movement. An
    /// account without booked transactions writes neither a document nor a statement.
    /// </summary>
    private void ExportAccountTransactionsCamt053(Account account, CategoryCollection exportedCategories, ProgressChangedEventHandler eventHandler, ICancelableWorker worker,
      ExportCamt053Handler handler, Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.StatementDocument doc)
    {
      worker.CheckCancellationPending();
      Utilities.LogUserInfo(Strings.ExportingAccountTransactions);

      SwitchExternal();
      AccountTransactionCollection exportedAccountTransactions = new AccountTransactionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      AccountTransactionDetailCollection exportedAccountTransactionDetails = new AccountTransactionDetailCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      AccountTransactionImageCollection exportedAccountTransactionImages = new AccountTransactionImageCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      AccountTransactionDescriptionCollection exportedAccountTransactionDescriptions = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
      SwitchInternal();

      if (eventHandler != null)
      {
        eventHandler(null, new ProgressChangedEventArgs(0, null));
      }

      // Doc

      bool first = true;
      Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.AccountStatement journal = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.AccountStatement();
      journal.Balances = new List<Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Balance>();


      Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Balance openBalance = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Balance();

      Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Balance closeBalance = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Balance();

      DateTime? from = null;
      DateTime? to = null;
      // Descending order puts the newest booking first. Only that element is used, by the loop
      // below, which stops after one pass.
      List<AccountTransaction> atlist = AccountTransaction.GetTransactionsForAccountDescending(account.AccountId.Value, from, to, AccountTransaction.TransactionType.Booked).ToList();

      foreach (AccountTransaction at in atlist)
      {
        // doc is shared by all accounts of one export, so these fields are overwritten for each
        // account before the handler is called.
        doc.Identifier = Guid.NewGuid().ToString("N");
        doc.Type = "Camt053";
        doc.CreatedAt = at.BookingDate.Value;
        doc.PageNumber = 1;
        doc.IsLastPage = true;

        // Complete Document only on first, because of setter!
        handler.Document(doc, null, null);
        break;


      }

      // holder adresse
      string ownerName = AccountHolderAddressExtensions.GetHolderAddress(account).ToUnstructuredAddress().AddressLine1;

      // AccountTransaction
      from = null;
      to = null;
      // Ascending order this time, so the first transaction, which fills the statement header, is
      // the oldest.
      List<AccountTransaction> transactions = AccountTransaction.GetTransactionsForAccount(account.AccountId.Value, from, to, AccountTransaction.TransactionType.Booked).ToList();


      foreach (AccountTransaction accountTransaction in transactions)
      {
        worker.CheckCancellationPending();

        SwitchExternal();
        AccountTransaction exportedAccountTransaction = new AccountTransaction(KindOfDB.UserData, DbOpenMode.ReadWrite);

        if (first)
        {
          first = false;

          journal.Id = doc.Identifier;
          journal.UniqueId = journal.Id;
          // The statement's sequence number is taken from the oldest transaction's
          // StatementNumber.
          journal.ElectronicSequenceNumber = accountTransaction.StatementNumber;

          journal.LegalSequnceNumber = "";
          journal.CreatedAt = doc.CreatedAt;

          journal.IsCopy = false;
          journal.IsDuplicate = false;



          // OpeningBalance

          if (accountTransaction.OpeningBalance.HasValue)
          {
            // Opening balance of the oldest booked transaction; without one, Amount keeps its
            // default value.
            openBalance.Amount = accountTransaction.OpeningBalance.Value;
          }

          openBalance.Currency = account.Currency;
          if (accountTransaction.ValutaDate.HasValue)
          {
            openBalance.ValueDate = accountTransaction.ValutaDate.Value;
          }
          openBalance.Type = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.CodeProprietary<Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.BalanceTypeCode>();
          openBalance.Type.Code = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.BalanceTypeCode.OpeningBooked;

          journal.Balances.Add(openBalance);


          // CloseBalance

          if (account.Balance.HasValue)
          {
            // The closing balance is the account's current Balance converted to decimal, not a sum
            // of the movements.
            closeBalance.Amount = (decimal)account.Balance.Value;
          }

          closeBalance.Currency = account.Currency;
          if (accountTransaction.ValutaDate.HasValue)
          {
            // The closing value date is the newest booking date, set only when the oldest
            // transaction has a value date.
            closeBalance.ValueDate = doc.CreatedAt;
          }
          closeBalance.Type = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.CodeProprietary<Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.BalanceTypeCode>();
          closeBalance.Type.Code = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.BalanceTypeCode.ClosingBooked;

          journal.Balances.Add(closeBalance);


          if (journal.Acc == null)
            journal.Acc = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Account();

          Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Identification<string> otherAccNumber = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Identification<string>();

          // AccountNumber is in our synstem IBAN or KontoIndex,
          // Only one of bith can be filled at a time and the other must be null, 
          // depending of wiche type of AccountNummer we have

          if (!String.IsNullOrEmpty(account.Number) && IBANFunc.IsIBAN(account.Number) == IBANType.IBAN)
          {
            // A number that IBANFunc recognises as an IBAN goes to IBAN; any other number,
            // including an empty one, goes to Other.Id.
            journal.Acc.IBAN = account.Number;
          }
          else
          {
            otherAccNumber.Id = account.Number;

            journal.Acc.Other = otherAccNumber;
          }

          journal.Acc.Currency = account.Currency;

          if (journal.Acc.Owner == null)
            journal.Acc.Owner = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Party();

          // The owner name is the first line of the holder address in unstructured form.
          journal.Acc.Owner.Name = ownerName;

          // Complete AccountStatement only on first Statement, because of setter!
          handler.Statement(journal, null);


        }


        // Attention: some logic within the Setter                    

       Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Movement amount = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Movement();

        if (accountTransaction.Amount.HasValue)
        { 
          amount.Amount = accountTransaction.Amount.Value;
        }
        amount.State = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Movement.MovementState.Booked;

        if (accountTransaction.BookingDate.HasValue)
        {
          amount.BookingDate = accountTransaction.BookingDate;
        }

        if (accountTransaction.ValutaDate.HasValue)
        {
          amount.ValueDate = accountTransaction.ValutaDate;
        }


        amount.TrxCode = new Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.BankTransactionCode();
        // TxIdBank, when present, becomes the bank transaction code as text.
        if (accountTransaction.TxIdBank != null)
          amount.TrxCode.Code = accountTransaction.TxIdBank.ToString();

        // BookingText 1 to 8 put in one String seperated by white spaces
        amount.AdditionalInfo = accountTransaction.BookingText1 + " " + accountTransaction.BookingText2  + " " + accountTransaction.BookingText3
  + " " + accountTransaction.BookingText4 + " " + accountTransaction.BookingText5 + " " + accountTransaction.BookingText6
  + " " + accountTransaction.BookingText7 + " " + accountTransaction.BookingText8;

        // AdditionalInfo above joins BookingText1 to BookingText8 with single spaces, and null
        // texts count as empty, so a lone BookingText1 of Rent yields Rent followed by seven
        // spaces.
        handler.Movement(amount, null);
      }
    }

    /// <summary>
    /// Background part of an import. It reads MandatorInfo.xml from the zip and creates the
    /// mandator through AddMandatorFromXml. It then extracts PmUserData.sqlite to a temporary
    /// directory and the MandatorData entries into the new mandator's directory; when that database
    /// is missing, it treats the zip as a VistaDB backup holding an inner MandatorData.zip. The
    /// data are imported by ImportSQLiteData or VistaDbMigration, depending on which database file
    /// is found. A failure after the mandator was created tries to delete it again, and the
    /// temporary directory is removed in the finally block.
    /// </summary>
    private void Import_DoWork(object sender, DoWorkEventArgs e) {
      string mandatoryDataPath;
      string dataPath;
      string filePath = (string) wndWait.DoWorkHandlerArgument;
      UserContext.Instance.SetCurrentThreadUICulture();

      MemoryStream xmlMemoryStream = new MemoryStream();
      // Random name under the temp path. Extract treats it as a base directory, so the database
      // lands at databasePath\PmUserData.sqlite.
      string databasePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      // Must equal the export's zip password: Cryptor.Encrypt over the same constants followed by
      // EncryptString, which Export_DoWork does in two steps.
      string epasZipPassword = Cryptor.EncryptString(Cryptor.Encrypt("MelbeTra", "MelbeTra", "MelbeTra", "SHA1", 13, "MelbeTra".PadRight(16), 256));
      CancelableBackgroundWorker worker = new CancelableBackgroundWorker(sender as BackgroundWorker);
      // Share used by OnUnzipPercentDone for the outer zip; the inner VistaDB zip uses 20.
      stepPercent = 10;

      try
      {
        if (worker.CancellationPending) {
          e.Cancel = true;
          return;
        }

        string mandatorName, mandatorPassword;
        int newMandatorId, mandatorNumber;

        // Extract XML data of new mandator
        using (ZipFile zFile = ZipFile.Read(filePath)) {
          // ExtractProgress reports to the wait window through OnUnzipPercentDone, which also
          // cancels extraction on request.
          zFile.TempFileFolder = UserContext.Instance.GetPreparedTempDataPath();
          zFile.ExtractProgress += OnUnzipPercentDone;
          zFile.Password = epasZipPassword;
          var xmlEntry = zFile["MandatorInfo.xml"];
          // A zip without MandatorInfo.xml is rejected before anything is created.
          if (xmlEntry == null) {
            e.Result = new ExMandatorImportFeedback(true, String.Format(Strings.ImportInvalidZipFormat, filePath));
            return;
          }

          xmlEntry.Extract(xmlMemoryStream);
          if (worker.CancellationPending) {
            e.Cancel = true;
            return;
          }

          // Import mandator
          ExMandatorImportFeedback addFeedback = AddMandatorFromXml(xmlMemoryStream, out mandatorName, out mandatorPassword, out newMandatorId, out mandatorNumber);
          // A non-null feedback ends the import here and becomes the result unchanged.
          if (addFeedback != null) {
            e.Result = addFeedback;
            return;
          }

          // Extract database
          mandatoryDataPath = GetMandatorDirectory(mandatorNumber);
          var dbEntry = zFile["PmUserData.sqlite"];
          if (dbEntry != null) {
            // SQLite

            dbEntry.Extract(databasePath, ExtractExistingFileAction.OverwriteSilently);
            // dataPath is the directory checked for PmUserData.sqlite below.
            dataPath = databasePath;

            // Prepare data directory
            if (Directory.Exists(mandatoryDataPath)) {
              string errorMsg = null;
              if (!Utilities.EmptyFolder(new DirectoryInfo(mandatoryDataPath), true, out errorMsg)) {
                e.Result = new ExMandatorImportFeedback(true, String.Format(Strings.ImportFileDeleteFailed, errorMsg));
                return;
              }
              // The old mandator directory is emptied and removed, so only files from the zip end
              // up there.
              Directory.Delete(mandatoryDataPath);
            }

            // Extract data of mandator
            int entryRootSkipIndex = MandatorDataZipPath.Length + 1; // remove "MandatorData" and the separator from path
            // The trailing separator makes the prefix test below exact, so a sibling such as
            // Mand0070 does not pass as being inside Mand007.
            string mandatorFullPath = Path.GetFullPath(mandatoryDataPath);
            if (!mandatorFullPath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
              mandatorFullPath += Path.DirectorySeparatorChar;
            }
            foreach (ZipEntry entry in zFile.Entries) {
              // Only file entries under MandatorData are extracted; the database and the XML at
              // the root are skipped.
              if (entry.IsDirectory || !entry.FileName.StartsWith(MandatorDataZipPath))
                continue;

              // Example: entry MandatorData/Docs/a.pdf loses its first 13 characters (the folder
              // name plus the separator) and lands at Mand007\Docs\a.pdf. An entry whose resolved
              // path leaves the mandator directory is logged and skipped.
              string dataEntryPath = Path.GetFullPath(Path.Combine(mandatoryDataPath, entry.FileName.Substring(entryRootSkipIndex)));
              if (!dataEntryPath.StartsWith(mandatorFullPath, StringComparison.OrdinalIgnoreCase)) {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.Database, "Ignored zip entry outside of the mandator directory: " + entry.FileName);
                continue;
              }
              // Creates the intermediate folders, since directory entries were skipped.
              Directory.CreateDirectory(Path.GetDirectoryName(dataEntryPath));

              using (var fileStream = new FileStream(dataEntryPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None)) {
                entry.Extract(fileStream);
                if (worker.CancellationPending) {
                  e.Cancel = true;
                  return;
                }
                fileStream.Flush();
                fileStream.Close();
              }
              
            }
          }
          else {
            // If no DB file is present, then import file is a VistaDB backup.
            // Do nothing but extract and import vdb.
            dbEntry = zFile["MandatorData.zip"];

            // Neither a SQLite database nor an inner backup zip was found, so the file is not a
            // mandator export.
            if (dbEntry == null) {
              e.Result = new ExMandatorImportFeedback(true, String.Format(Strings.ImportInvalidZipFormat, filePath));
              return;
            }

            // The inner zip is extracted into the temporary directory and opened from there.
            dbEntry.Extract(databasePath, ExtractExistingFileAction.OverwriteSilently);
            if (worker.CancellationPending)
            {
              e.Cancel = true;
              return;
            }

            // The inner zip gets its own share in OnUnzipPercentDone.
            stepPercent = 20;
            using (ZipFile vdbFile = ZipFile.Read(Path.Combine(databasePath, "MandatorData.zip"))) {
              vdbFile.ExtractProgress += OnUnzipPercentDone;
              vdbFile.Password = epasZipPassword;
              // Backup entries go straight into the mandator directory, where the check for
              // PmMandator.vdb4 below finds them. Unlike the SQLite branch, this directory is not
              // emptied first: existing files with the same names are overwritten and other files
              // remain.
              dataPath = mandatoryDataPath;
              string dataFullPath = Path.GetFullPath(dataPath);
              if (!dataFullPath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                dataFullPath += Path.DirectorySeparatorChar;
              }
              foreach (ZipEntry vdbEntry in vdbFile.Entries) {
                string vdbEntryPath = Path.GetFullPath(Path.Combine(dataPath, vdbEntry.FileName));
                if (!vdbEntryPath.StartsWith(dataFullPath, StringComparison.OrdinalIgnoreCase)) {
                  LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.Database, "Ignored zip entry outside of the mandator directory: " + vdbEntry.FileName);
                  continue;
                }
                vdbEntry.Extract(dataPath, ExtractExistingFileAction.OverwriteSilently);
              }
            }
          }
        }

        // Import data
        if (worker.CancellationPending)
        {
          e.Cancel = true;
          return;
        }

        // Create progress report
        int prevProgress = 0;
        var bgWorker = sender as BackgroundWorker;
        ProgressChangedEventHandler eventHandler = delegate(object senderobj, ProgressChangedEventArgs args)
        {
            bgWorker.ReportProgress(args.ProgressPercentage, args.UserState);
            prevProgress = args.ProgressPercentage;
        };
        
        try
        {
          // If neither file exists, nothing is imported and the success result below is still set.
          if (File.Exists(Path.Combine(dataPath, "PmUserData.sqlite")))
          {
            ImportSQLiteData(dataPath, newMandatorId, mandatorNumber, mandatorPassword, eventHandler, worker);
          }
          else if (File.Exists(Path.Combine(dataPath, "PmMandator.vdb4")))
          {
            VistaDbMigration.ImportVistaDbMandator(mandatorNumber, mandatorPassword, AskOverwriteAccount, eventHandler, worker);
          }
        }
        catch (Exception ex) {
          Utilities.LogException(ex);
          // A helper may have failed while switched to the external database.
          SwitchInternal();

          // Mandator was only partially imported, try to remove mandator
          try
          {
            // The mandator created by AddMandatorFromXml lies outside ImportSQLiteData's
            // transaction scope, so it is removed separately. A failure to remove it is only
            // logged.
            Mandator deleteIncompleteMand = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            deleteIncompleteMand.LoadByPrimaryKey(newMandatorId);
            deleteIncompleteMand.MarkAsDeleted();
            deleteIncompleteMand.Save();
          }
          catch (Exception ex2) {
            LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Warn, LogManager.LogType.Database, "Can't remove imported mandator containing errors", ex2);
          }

          if (worker.CancellationPending) {
            e.Cancel = true;
          }
          else {
            e.Result = new ExMandatorImportFeedback(true, Exceptions.ToUserText(ex), mandatorName, newMandatorId);
          }

          return;
        }

        // The success message names the mandator, its number and its data directory; mandatorName
        // is the name Mandator.Add left.
        e.Result = new ExMandatorImportFeedback (false, 
                                                 String.Format (Strings.ImportSuccessful, mandatorName, mandatorNumber, mandatoryDataPath), 
                                                 mandatorName, newMandatorId);
      }
      finally
      {
        try {
          // The temporary directory is deleted only when EmptyFolder reports it emptied. Any
          // failure here is logged, never thrown.
          if (Directory.Exists(databasePath) && Utilities.EmptyFolder (new DirectoryInfo(databasePath)))
            Directory.Delete(databasePath, true);
        }
        catch (Exception ex2) {
          LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Warn, LogManager.LogType.Database, "Could not cleanup temporary import directory ", ex2);
        }
      }

      // A cancellation that did not throw still marks the run as cancelled; the early returns
      // above skip this check.
      if (worker.CancellationPending) {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Callback for VistaDbMigration that asks the user whether an existing account may be replaced
    /// by the imported one. Called from the worker with invokeRequired true, it re-invokes itself
    /// on the wait window's thread with false and returns that answer; only Yes means replace. Both
    /// rows must contain the columns Number, Bc, Description, Currency and HolderAddr1 to
    /// HolderAddr4.
    /// </summary>
    public bool AskOverwriteAccount(bool invokeRequired, DataRow importedAccount, DataRow existingAccount)
    {
      if (invokeRequired)
      {
        AskOverwriteAccountMethodInvoker method = AskOverwriteAccount;
        var args = new object[] { false, importedAccount, existingAccount };
        return (bool)this.wndWait.Invoke(method, args);
      }

      DlgReplaceAccount dlgReplaceAccount = new DlgReplaceAccount(Convert.ToString(importedAccount["Number"]),
                                                              Convert.ToString(importedAccount["Bc"]),
                                                              Convert.ToString(importedAccount["Description"]),
                                                              Convert.ToString(importedAccount["Currency"]),
                                                              Convert.ToString(importedAccount["HolderAddr1"]),
                                                              Convert.ToString(importedAccount["HolderAddr2"]),
                                                              Convert.ToString(importedAccount["HolderAddr3"]),
                                                              Convert.ToString(importedAccount["HolderAddr4"]),
                                                              Convert.ToString(existingAccount["Number"]),
                                                              Convert.ToString(existingAccount["Bc"]),
                                                              Convert.ToString(existingAccount["Description"]),
                                                              Convert.ToString(existingAccount["Currency"]),
                                                              Convert.ToString(existingAccount["HolderAddr1"]),
                                                              Convert.ToString(existingAccount["HolderAddr2"]),
                                                              Convert.ToString(existingAccount["HolderAddr3"]),
                                                              Convert.ToString(existingAccount["HolderAddr4"]));
      return dlgReplaceAccount.ShowDialog(wndWait) == DialogResult.Yes;
    }

    /// <summary>
    /// Reads the mandator description from the XML stream and creates the new mandator. It returns
    /// null on success, with the out values filled. Otherwise it returns feedback that ends the
    /// import: error false for a refused password prompt or a cancelled replace question, error
    /// true when deleting the existing mandator or Mandator.Add fails. newMandId stays -1 and
    /// mandNumber 0 until Add runs.
    /// </summary>
    private ExMandatorImportFeedback AddMandatorFromXml(MemoryStream xmlText, out string mandName, out string mandPassword, out int newMandId, out int mandNumber) {
      string mandDescription;
      int? mandDbType, mandFibuType;
      int mandOldId;

      newMandId = -1;
      mandNumber = 0;
      // Extract left the stream positioned at its end; rewinding lets GetInfoFromXml read it from
      // the start.
      xmlText.Position = 0;
      Mandator.GetInfoFromXml(xmlText, out mandName, out mandDescription, out mandPassword, 
                              out mandDbType, out mandFibuType, out mandOldId);
      
      DlgPassword pwMandantImportDlgPassword = new DlgPassword(mandPassword, false, DlgPassword.PasswordType.MandatorImport, mandName, false);
      
      // The password prompt gates the import only when RememberPassword is enabled; otherwise &&
      // short-circuits and the prompt is never shown.
      if ((UserContext.Instance.IsEnabled(Feature.Security_RememberPassword)) &&
          (pwMandantImportDlgPassword.ShowDialog() != DialogResult.OK)) {
        return new ExMandatorImportFeedback (false, Strings.String217);
      }

      // Uniqueness for mandator name is guaranteed by the server => delete existing mandator
      int mandId;
      if ((mandId = Mandator.GetIdFromName(mandName)) != 0) {
        DlgAskForMandatorReplace askForReplaceDialog = new DlgAskForMandatorReplace(mandName);
        DialogResult result = askForReplaceDialog.ShowDialog();
        // Yes deletes the existing mandator first; No keeps it and still adds the imported one;
        // Cancel ends the import with String100.
        if (result != DialogResult.Cancel) {
          if (result == DialogResult.Yes) {
            try {
              // A mandator that has already vanished counts as deleted.
              Mandator.DeleteMandator(mandId);
            } catch (ObjectNotFoundException) {}
            catch (Exception ex) {
              Utilities.LogException(ex);
              return new ExMandatorImportFeedback(true, Exceptions.ToUserText(ex), mandName, mandId);
            }
          }
        }
        else {
          return new ExMandatorImportFeedback(false, Strings.String100);
        }
      }

      // mandName is passed by reference, so the name Add leaves there is the one the result
      // message and the list selection use.
      newMandId = Mandator.Add(ref mandName, mandDescription, mandPassword, mandDbType, mandFibuType, out mandNumber, out string feedBack);
      
      // Create new mandator
      if (newMandId <= 0) {
        return new ExMandatorImportFeedback(true, feedBack);
      }

      return null;   // success
    }

    /// <summary>
    /// Imports every table of the external database into the application database for the new
    /// mandator. Parents come before children, because each ImportTable records old-to-new values
    /// that CopyEntityValues applies to later foreign keys. All writes run in one
    /// esTransactionScope that is completed only at the very end, so an exception rolls the data
    /// back. The mandator row created earlier lies outside this scope.
    /// </summary>
    private void ImportSQLiteData(string dbPath, int newMandId, int mandatorNumber, string dbPassword, ProgressChangedEventHandler eventHandler, ICancelableWorker worker) {
      worker.CheckCancellationPending();

      Utilities.LogUserInfo(Strings.ImportingMandatorData);

      externalSqliteDbPath = dbPath;
      externalSqliteDbPassword = dbPassword;
      importExportMandatorId = newMandId;

      columnValueMapping = new ColumnValueMapping();
      // ESR files already imported are remembered for one run; clearing the set keeps ids from an
      // earlier import from suppressing files now.
      importedEsrFileIds.Clear();

      // Migration runs on the extracted file before the transaction scope opens.
      MigrateDBIfRequired(dbPath, dbPassword, worker);  // Migrate database because it is already in use

      using (esTransactionScope importScope = new esTransactionScope()) {   // with rollback
        int currentImportStep = 0;
        eventHandler(null, new ProgressChangedEventArgs(currentImportStep, Strings.ImportingMandatorData));

        // Each table gets 3.125 percent, and ImportTable moves StartProgress to the current
        // Progress after every table.
        var importProgressWrapper = new ProgressHandlerWrapper(eventHandler, currentImportStep, 3.125, true);

        SwitchExternal();
        MandatorCollection mandCol = new MandatorCollection(KindOfDB.UserData);
        mandCol.LoadAll();
        // Id the rows had in the exported database. ExportMandator writes exactly one mandator
        // row, so index 0 is that row. The id is needed to read the activity flags of the imported
        // AccountPerMandator rows.
        int mandatorId = ((Mandator)mandCol[0]).MandatorId.Value;
        SwitchInternal();

        // Import all collections
        ImportTable(new MainCategoryCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new CategoryCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new CostCenterCollection(KindOfDB.UserData), importProgressWrapper, worker);

        // Import accounts and bindings, and on the fly "import" EsrFiles
        importProgressWrapper.ProgressSlice = 21.875;
        // Accounts get 21.875 percent. They come before every table that refers to AccountId,
        // because MergeAccounts maps imported account ids to new or existing accounts.
        MergeAccounts(newMandId, mandatorId, importProgressWrapper, worker);

        // Resumes after the accounts at step 6 of 32, plus the wrapper's ReuseCount.
        currentImportStep = 6 + importProgressWrapper.ReuseCount;
        importProgressWrapper.ProgressSlice = 3.125;
        importProgressWrapper.StartProgress = currentImportStep * 3.125;
        ImportTable(new BeneficiaryCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new BookingTextCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new FinanceLinksCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new SettingsCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new CategoryRouleCollection(KindOfDB.UserData), importProgressWrapper, worker);

        ImportTable(new PaymentListCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new PaymentListItemCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new PaymentCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new EbppPaymentCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new PayPaymentCollection(KindOfDB.UserData), importProgressWrapper, worker);

        // Nodes go before documents so that the documents' NodeId values can be mapped.
        ImportEDocNodes(importProgressWrapper);
        ImportTable(new EDocPackageCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new EDocDocumentCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new EDocFileCollection(KindOfDB.UserData), importProgressWrapper, worker);
        // Document files keep their primary key, but their other Guid columns still pass through
        // the mapping.
        ImportTable(new EDocDocumentFileCollection(KindOfDB.UserData), importProgressWrapper, worker, false);
        ImportTable(new Pain001FileCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new Pain001BLevelCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new Pain001CLevelCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new Pain002FileCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new Pain002StatusCollection(KindOfDB.UserData), importProgressWrapper, worker);

        ImportTable(new PlannedTransactionCollection(KindOfDB.UserData), importProgressWrapper, worker);
        ImportTable(new PlannedTransactionDescriptionCollection(KindOfDB.UserData), importProgressWrapper, worker);

        // Settings rows store account and link ids as text, which the column mapping cannot reach,
        // so these rows are rewritten afterwards.
        CorrectGuidsInSettingsTable(worker);

        // Completing the scope commits everything imported above.
        importScope.Complete();
      }

      // Resets the shared state for the next run; this is skipped when an exception leaves early.
      externalSqliteDbPath = null;
      externalSqliteDbPassword = null;
      importExportMandatorId = 0;
      columnValueMapping = null;
    }

    /// <summary>
    /// Imports accounts one by one. Each is merged into an existing account that represents the
    /// same real-world account, or created as new when there is none. A match whose imported type
    /// is AccountType.BancaVivaAccount is never merged and is imported as new. Progress reaches
    /// accountDelta times the accounts handled, so 3 accounts report 33, 67 and 100. Accounts
    /// changed by merging are saved together at the end, and exceptions are wrapped in
    /// InvalidDataException.
    /// </summary>
    private void MergeAccounts(int newMandId, int importedMandId, ProgressHandlerWrapper accountProgressWrapper, ICancelableWorker worker) {
      worker.CheckCancellationPending();

      try {
        // Imported data
        SwitchExternal();    // Connect to database containing imported data
        // Read while switched to the external database, so these are the exported accounts.
        AccountCollection importedAccounts = Account.GetCollection(KindOfDB.UserData);
        SwitchInternal();    // Connect to application database

        // Existing accounts
        AccountCollection accounts = Account.GetCollection(KindOfDB.UserData);
        AccountPerMandatorCollection accountPerMandators = new AccountPerMandatorCollection(KindOfDB.UserData);
        accountPerMandators.LoadAll();

        double accountDelta = (double)100 / importedAccounts.Count;
        int mergedAccounts = 0;

        foreach (Account importedAccount in importedAccounts) {
          worker.CheckCancellationPending();

          bool skipImport = false;

          // Only try to merge accounts which are assigned to an mandator. It's not possible for in-active accounts, because they can't be exported, therefor in-active accounts are never exported.
          Account userDataAccount = accounts.FirstOrDefault(checkAccount => Account.IsSameRealWorldAccount(checkAccount, importedAccount));

          // Banca-Viva and separate accounts are always in active, so don't merge them with other accounts
          if ((userDataAccount != null) && importedAccount.Type == (int)AccountType.BancaVivaAccount) {
            skipImport = true;
          }

          if (userDataAccount != null) {
            if (!skipImport) {
              MergeAccount(importedAccount, userDataAccount, accountPerMandators, newMandId, importedMandId, worker);
            }
          }
          else {
            skipImport = true;
          }

          if (skipImport) {
            ImportNewAccount(importedAccounts, importedAccount, accounts, accountPerMandators, newMandId, importedMandId, worker);
          }
          mergedAccounts++;
          accountProgressWrapper.HandleProgress(null, new ProgressChangedEventArgs(Convert.ToInt32(accountDelta * mergedAccounts), null));
        }
        // MergeAccount changed entries of this collection in place; they are written here.
        accounts.Save();
        accountPerMandators.Save();
      }
      catch (Exception ex) {
        throw new InvalidDataException("Accounts can't be imported/merged", ex);
      }
    }

    /// <summary>
    /// Creates a new account from an imported one under a new AccountId, which GenerateNewGuid
    /// records in columnValueMapping, so the transactions and ESR statements imported afterwards
    /// reference it. The activity flag is read from the imported database. The account is bound to
    /// the new mandator unless newMandId is -1.
    /// </summary>
    private void ImportNewAccount(AccountCollection importedAccounts, Account importedAccount, AccountCollection accounts, AccountPerMandatorCollection accountPerMandators, int newMandId, int importedMandId, ICancelableWorker worker) {
      worker.CheckCancellationPending();
      Utilities.LogUserInfo(Strings.ImportingNewAccount, BuildAccountDescription(importedAccount));

      Account newAccount = new Account(KindOfDB.UserData);
      CopyEntityValues(importedAccount, newAccount, true);
      newAccount.Save();

      SwitchExternal();
      bool accountActive = importedAccount.IsActive(importedMandId);
      SwitchInternal();
      if (newMandId != -1) {
        AccountPerMandator.BindAccountPerMandator((Guid)newAccount.AccountId, newMandId, accountActive);
      }

      // A new account has no existing transactions, so duplicate checking is off.
      ImportAccountTransactions(importedAccount, newAccount, false, worker);

      ImportEsrStatements(importedAccount, worker);
    }

    /// <summary>
    /// Copies the transactions of importedAccount, with their details, images and descriptions,
    /// into the application database under new ids. With preventDuplicates, a hash of every
    /// existing transaction of the target account is collected first, and any imported transaction
    /// with an equal hash is skipped together with its children. Progress uses integer division, so
    /// 3 of 8 gives 37.
    /// </summary>
    private void ImportAccountTransactions(Account importedAccount, Account account, bool preventDuplicates, ICancelableWorker worker, ProgressChangedEventHandler eventHandler = null)
    {
      worker.CheckCancellationPending();

      Dictionary<string, Guid> existingTransGuids = null;
      if (preventDuplicates) {
        existingTransGuids = new Dictionary<string, Guid>();
        foreach (AccountTransaction existingTrans in account.AccountTransactionCollectionByAccountId) {

          // Here, all existing transactions of target mandator should be merged, and their hash calculated. This can't be done in Account.AccountTransactionCollectionByAccountId, because then the conversion to AccountTransaction would be done twice, with each about ~9 queries.
          string hash = existingTrans.CalcHash();
          // The indexer keeps the last id when existing transactions share a hash, where Add would
          // throw.
          existingTransGuids[hash] = existingTrans.AccountTransactionId.Value;
        }
      }

      int currentTransaction = 0;
      foreach (AccountTransaction importedAccountTransaction in importedAccount.AccountTransactionCollectionByAccountId) {
        worker.CheckCancellationPending();

        bool importTransaction = true;
        string hash = null;
        if (preventDuplicates) {
          hash = importedAccountTransaction.CalcHash();
          if (existingTransGuids.ContainsKey(hash)) {
            string msg = String.Format("Skipping AccountTransaction {0} with same hash as {1}",
              importedAccountTransaction.AccountTransactionId.ToSymbolString(),
              existingTransGuids[hash].ToSymbolString());
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Database, msg);
            importTransaction = false;
          }
        }

        if (importTransaction) {
          AccountTransaction newTransaction = new AccountTransaction(KindOfDB.UserData);
          CopyEntityValues(importedAccountTransaction, newTransaction, true);
          newTransaction.Save();

          // Add cannot collide here, because a transaction is only imported when its hash was not
          // found.
          if (hash != null) {
            // Mark transaction as done to prevent dups of dups
            existingTransGuids.Add(hash, newTransaction.AccountTransactionId.Value);
          }

          // Import details
          AddAccountTransactionDetails(importedAccountTransaction, worker);

          // Import images
          AddAccountTransactionImage(importedAccountTransaction, worker);

          // Import description (e.g. user categories)
          AddAccountTransactionDescription(importedAccountTransaction, worker);
        }

        currentTransaction++;

        if (eventHandler!= null)
          eventHandler(null, new ProgressChangedEventArgs(currentTransaction * 100 / importedAccount.AccountTransactionCollectionByAccountId.Count, null));
      }
    }

    /// <summary>
    /// Import overload: each detail gets a new id, and its AccountTransactionId is mapped to the
    /// transaction saved just before.
    /// </summary>
    private void AddAccountTransactionDetails(AccountTransaction importedAccountTransaction, ICancelableWorker worker) {
      foreach (AccountTransactionDetail importedAccountTransactionDetail in importedAccountTransaction.AccountTransactionDetailCollectionByAccountTransactionId) {
        worker.CheckCancellationPending();

        // Import
        AccountTransactionDetail newTransactionDetail = new AccountTransactionDetail(KindOfDB.UserData);
        CopyEntityValues(importedAccountTransactionDetail, newTransactionDetail, true);
        newTransactionDetail.Save();
      }
    }

    /// <summary>
    /// Same as the details overload, for images.
    /// </summary>
    private void AddAccountTransactionImage(AccountTransaction importedAccountTransaction, ICancelableWorker worker) {
      foreach (AccountTransactionImage importedAccountTransactionImage in importedAccountTransaction.AccountTransactionImageCollectionByAccountTransactionId) {
        worker.CheckCancellationPending();

        // Import
        AccountTransactionImage newTransactionImage = new AccountTransactionImage(KindOfDB.UserData);
        CopyEntityValues(importedAccountTransactionImage, newTransactionImage, true);
        newTransactionImage.Save();
      }
    }

    /// <summary>
    /// Same as the details overload, for descriptions. Unlike export, no category filter applies;
    /// categories were imported earlier and their ids are mapped.
    /// </summary>
    private void AddAccountTransactionDescription(AccountTransaction importedAccountTransaction, ICancelableWorker worker) {
      foreach (AccountTransactionDescription importedAccountTransactionDescription in importedAccountTransaction.AccountTransactionDescriptionCollectionByAccountTransactionId) {
        worker.CheckCancellationPending();

        AccountTransactionDescription newTransactionDescription = new AccountTransactionDescription(KindOfDB.UserData);
        CopyEntityValues(importedAccountTransactionDescription, newTransactionDescription, true);
        newTransactionDescription.Save();
      }
    }

    /// <summary>
    /// Imports the ESR statements of an account created as new. Each referenced ESR file is copied
    /// once per import run, as tracked in importedEsrFileIds.
    /// </summary>
    private void ImportEsrStatements(Account importedAccount, ICancelableWorker worker) {
      worker.CheckCancellationPending();

      Utilities.LogUserInfo(Strings.ImportingESR, BuildAccountDescription(importedAccount));
      foreach (EsrStatement importedEsrStatement in importedAccount.EsrStatementCollectionByAccountId) {
        worker.CheckCancellationPending();

        // Import associated EsrFile
        if (Utilities.GuidIsDefined(importedEsrStatement.EsrFileId)) {
          if (!importedEsrFileIds.Contains(importedEsrStatement.EsrFileId.Value)) {
            SwitchExternal();
            EsrFile importedEsrFile = new EsrFile(KindOfDB.UserData);
            bool esrFileExisting = importedEsrFile.LoadByPrimaryKey(importedEsrStatement.EsrFileId.Value);
            SwitchInternal();

            // The ESR file is missing from the imported database; continue skips the statement
            // that refers to it as well.
            if (!esrFileExisting) {
              Utilities.LogDebug("Ignored not available EsrFile. Id:" + importedEsrStatement.EsrFileId.Value.ToString(), null);
              continue;
            }

            EsrFile newEsrFile = new EsrFile(KindOfDB.UserData);
            CopyEntityValues(importedEsrFile, newEsrFile, true);
            newEsrFile.Save();

            importedEsrFileIds.Add(importedEsrStatement.EsrFileId.Value);
          }
        }

        // Import EsrStatement
        EsrStatement newEsrStatement = new EsrStatement(KindOfDB.UserData);
        CopyEntityValues(importedEsrStatement, newEsrStatement, true);
        newEsrStatement.Save();
      }
    }

    /// <summary>
    /// Imports e-document nodes parent first. Each pass picks the first remaining node whose parent
    /// is undefined or already handled and gives it a new NodeId. The old id is recorded under both
    /// the primary key column and ParentId, so children copied later point at the new parent. Every
    /// node is assigned to the new mandator.
    /// </summary>
    private void ImportEDocNodes(ProgressHandlerWrapper progressWrapper) {
      if (progressWrapper != null)
        progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(0, null));

      SwitchExternal();
      EDocNodeCollection edocNodeCollection = new EDocNodeCollection(KindOfDB.UserData);
      edocNodeCollection.LoadAll();
      SwitchInternal();

      List<EDocNode> todoList = new List<EDocNode>();
      IEnumerables.ForEach(edocNodeCollection, node => {
        todoList.Add((EDocNode)node);
      });

      HashSet<Guid> handledNodes = new HashSet<Guid>();
      while (todoList.Count > 0) {
        int index = 0;
        for (; index < todoList.Count; index++) {
          var parentId = todoList[index].ParentId;

          if (!Utilities.GuidIsDefined(parentId) || handledNodes.Contains(parentId.Value)) {
            break;
          }
        }
        // No candidate means the remaining nodes reference a parent missing from the file, or form
        // a cycle.
        Assertions.Assert(index < todoList.Count, "Next node found");

        EDocNode node = todoList[index];

        // DuplicateEntity maps ParentId through the entry of an already handled parent; only after
        // that is this node's own id replaced.
        EDocNode newNode = (EDocNode)DuplicateEntity(node);
        GenerateNewGuid(newNode);
        columnValueMapping.Add("ParentId", node.NodeId.Value, newNode.NodeId.Value);
        newNode.MandatorId = importExportMandatorId;

        newNode.Save();
        handledNodes.Add(node.NodeId.Value);

        todoList.RemoveAt(index);
      }

      if (progressWrapper != null)
        progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(100, null));

      progressWrapper.StartProgress = progressWrapper.Progress;
    }

    /// <summary>
    /// Copies every column from source to dest. Guid, int and long values pass through
    /// columnValueMapping under their column name, so keys already seen get their new values;
    /// strings, dates and other types are copied as they are. With newGuid the primary key is then
    /// replaced and the change is recorded.
    /// </summary>
    private void CopyEntityValues(esEntity source, esEntity dest, bool newGuid = false) {
      foreach (esColumnMetadata column in source.es.Meta.Columns) {
        object val = DalDBManager.GetProperty(source, column.Name);
        if (val is Guid || val is int || val is long) {
          val = columnValueMapping.Map(column.Name, val);
        }
        dest.SetProperty(column.Name, val);
      }
      if (newGuid) {
        GenerateNewGuid(dest);
      }
    }

	  /// <summary>
	  /// Copies every row of one external table into the application database. A Guid primary key
	  /// gets a new value unless newGuid is false, and MandatorId, if present, becomes the new
	  /// mandator. After Save, every column whose value differs from the source is recorded, which
	  /// also catches integer keys assigned by the database. The next tables then see the new
	  /// values through CopyEntityValues.
	  /// </summary>
	  private void ImportTable(esEntityCollectionBase collection, ProgressHandlerWrapper progressWrapper, 
      ICancelableWorker worker, bool newGuid = true) {
      worker.CheckCancellationPending();

	    if (progressWrapper != null)
		    progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(0, null));

      SwitchExternal();
      // Opens the external file in read-only mode.
      DalDBManager.SetConnectionString(collection.es.Connection, KindOfDB.UserData, DbOpenMode.ReadOnly);
		  collection.LoadAll();
		  SwitchInternal();

      foreach (esEntity entity in collection) {
        worker.CheckCancellationPending();
        esEntity newEntity = DuplicateEntity(entity);

        if (newGuid && (newEntity.es.Meta.Columns[0].Type == typeof(Guid))) {
			    newEntity.SetProperty(newEntity.es.Meta.Columns[0].Name, Guid.NewGuid());
        }
        if (newEntity.ContainsColumn("MandatorId")) {
          newEntity.SetProperty("MandatorId", importExportMandatorId);
        }
		    newEntity.Save();

        foreach (esColumnMetadata column in newEntity.es.Meta.Columns) {
          object oldVal = DalDBManager.GetProperty(entity, column.Name);
          object newVal = DalDBManager.GetProperty(newEntity, column.Name);
          // IEquatable<T>.Equals doesn't compare types (e.g. int and long are not equal)
          if (oldVal != null && !Equals(newVal, oldVal)) {
            columnValueMapping.Add(column.Name, oldVal, newVal);
          }
        }
      }

      if (progressWrapper != null)
        progressWrapper.HandleProgress(null, new ProgressChangedEventArgs(100, null));

      // Lets the next table continue from where this one ended.
      progressWrapper.StartProgress = progressWrapper.Progress;
    }

    /// <summary>
    /// Creates an entity of the same runtime type through its KindOfDB constructor and copies the
    /// mapped values. Whether the new entity addresses the external or the application database
    /// depends on whether SwitchExternal is in effect at this moment.
    /// </summary>
    private esEntity DuplicateEntity(esEntity entity) {
      esEntity newEntity = (esEntity)Activator.CreateInstance(entity.GetType(), KindOfDB.UserData);
      CopyEntityValues(entity, newEntity);
      return newEntity;
    }

    /// <summary>
    /// Treats the first metadata column as the primary key. ConvertEx converts its current value
    /// before it is recorded as the old key.
    /// </summary>
    private void GenerateNewGuid(esEntity entity) {
      string pkCol = entity.es.Meta.Columns[0].Name;
      Guid oldGuid = ConvertEx.ToGuid(DalDBManager.GetProperty(entity, pkCol));
      Guid newGuid = Guid.NewGuid();
      columnValueMapping.Add(pkCol, oldGuid, newGuid);
      entity.SetProperty(pkCol, newGuid);
    }

    /// <summary>
    /// Merges an imported account into the matching existing one. Data are taken over only if the
    /// imported account is active: always when no binding of the existing account is active,
    /// otherwise only when the imported LastUpdate is newer, or when the contents differ and the
    /// user agrees. In every case the account is bound to the new mandator, the imported AccountId
    /// is mapped to the existing one and transactions are imported without duplicates. ESR
    /// statements of merged accounts are not imported.
    /// </summary>
    private void MergeAccount(Account importedAccount, Account userDataAccount, AccountPerMandatorCollection accountPerMandators, int newMandId, int importedMandId, ICancelableWorker worker) {
      string importedAccountDescription = BuildAccountDescription(importedAccount);
      bool importedAccountActive = importedAccount.IsActive(importedMandId);

      if (importedAccountActive) {
        if (userDataAccount.AccountPerMandatorCollectionByAccountId.Count(accountPerMandator => (accountPerMandator.Active.HasValue && accountPerMandator.Active.Value)) > 0) {

          DateTime importedLastUpdate = GetLastUpdate(importedAccount);
          DateTime userDataLastUpdate = GetLastUpdate(userDataAccount);

          bool overwrite;
          // Example: an imported 12:00:05 against an existing 12:00:03 overwrites without asking,
          // while equal times with identical content keep the existing data.
          if (importedLastUpdate > userDataLastUpdate) {
            overwrite = true;
          }
          else if (AccountsHaveSameContent(importedAccount, userDataAccount)) {
            overwrite = false;
          }
          else {
            // Equal or seemingly older and being in another content version than the target account version is only shown after a user dialog
            UnstructuredAddress addrSource = importedAccount.GetHolderAddress().ToUnstructuredAddress();
            UnstructuredAddress addrTarget = userDataAccount.GetHolderAddress().ToUnstructuredAddress();
            DlgReplaceAccount dlgReplaceAccount = new DlgReplaceAccount(importedAccount.Number, importedAccount.Bc, importedAccount.Description, importedAccount.Currency,
                                                                        addrSource.AddressLine1, addrSource.AddressLine2, addrSource.AddressLine3, addrSource.AddressLine4,
                                                                        userDataAccount.Number, userDataAccount.Bc, userDataAccount.Description, userDataAccount.Currency,
                                                                        addrTarget.AddressLine1, addrTarget.AddressLine2, addrTarget.AddressLine3, addrTarget.AddressLine4);
            overwrite = dlgReplaceAccount.ShowDialog() == DialogResult.Yes;
          }

          // Don't replace target account data with older ones
          if (overwrite) {
            Utilities.LogUserInfo(Strings.ImportingNewerActiveAccount, importedAccount.Bc, importedAccountDescription);
            
            // Overwrite existing account with new data, don't change AccountId and Sort order, because we may also add new accounts and we want
            // to have a 1:1 relation
            foreach (esColumnMetadata column in importedAccount.es.Meta.Columns) {
              // AccountId is kept, so the mapping added below still points at this row. The other
              // values are copied without mapping.
              if (column.Name != "AccountId") {
                userDataAccount.SetProperty(column.Name, DalDBManager.GetProperty(importedAccount, column.Name));
              }
            }
          }
          else {
            Utilities.LogUserInfo(Strings.IgnoringOlderActiveAccount, importedAccount.Bc, importedAccountDescription);
          }
        }
        else {
          // Overwrite account
          foreach (esColumnMetadata column in importedAccount.es.Meta.Columns) {
            if (column.Name != "AccountId") {
              userDataAccount.SetProperty(column.Name, DalDBManager.GetProperty(importedAccount, column.Name));
            }
          }
          
          Utilities.LogUserInfo(Strings.ImportingActiveAccount, importedAccount.Bc, importedAccountDescription);
        }
      }
      else {
        Utilities.LogUserInfo(Strings.IgnoringInactiveAccount, importedAccount.Bc, importedAccountDescription);
      }

      if (newMandId != -1) {
        AddAccountToMandatorIfNotYet(userDataAccount, newMandId, importedAccountActive);
      }
      // Must come before the transaction import: CopyEntityValues maps each imported transaction's
      // AccountId through this entry to the existing account.
      columnValueMapping.Add("AccountId", importedAccount.AccountId, userDataAccount.AccountId);

      // Prevent dups of dups of dups...
      ImportAccountTransactions(importedAccount, userDataAccount, true, worker);

      Utilities.LogUserInfo(Strings.IgnoringEsrOfExistingAccount, importedAccount.Bc, importedAccountDescription);
    }

    /// <summary>
    /// Binds the account only when it has no binding for this mandator, active or not.
    /// </summary>
    private void AddAccountToMandatorIfNotYet(Account userDataAccount, int mandatorId, bool active) {
      if (userDataAccount.AccountPerMandatorCollectionByAccountId.AsEnumerable().Count(accountPerMandator => accountPerMandator.MandatorId == mandatorId) == 0) {
        AccountPerMandator.BindAccountPerMandator((Guid)userDataAccount.AccountId, mandatorId, active);
      }
    }

    /// <summary>
    /// Post-migration of settings table.
    /// </summary>
    private void CorrectGuidsInSettingsTable(ICancelableWorker worker)
    {
      // worker may be null here, unlike in the other methods.
      if (worker != null)
      {
        worker.CheckCancellationPending();
      }

      // Loaded from the application database, after ImportTable has already given the imported
      // settings the new MandatorId.
      SettingsCollection settings = new SettingsCollection(KindOfDB.UserData);
      settings.LoadAll();

      // Update all guids
      CorrectGuidInSettings(settings, "IxsaTro", "LastAccountUsed", "Value", "AccountId");
      CorrectGuidInSettings(settings, "IxsaTro", "DefaultAccountId", "Value", "AccountId");
      CorrectGuidInSettings(settings, "EBankingLinks", null, "Key", "LinkId");

      settings.Save();
    }

    /// <summary>
    /// Rewrites Guid text in the imported mandator's settings of the given section, for one key, or
    /// for every key when key is null. Only 36-character values are parsed, the length of a
    /// hyphenated Guid. A value that fails to parse is logged at debug level and left unchanged.
    /// </summary>
    private void CorrectGuidInSettings(SettingsCollection settings, string section, string key, string propertyName, string columnName)
    {
      foreach (Settings setting in settings.Where(s => s.MandatorId == importExportMandatorId && s.Section == section))
      {
        if (key == null || setting.Key == key)
        {
          string value = (string) DalDBManager.GetProperty(setting, propertyName);
          if (value != null && value.Length == 36)
          {
            try
            {
              Guid currentGuid = new Guid(value);
              Guid newGuid = (Guid) columnValueMapping.Map(columnName, currentGuid);
              setting.SetColumn(propertyName, newGuid.ToString());
            }
            catch (FormatException ex)
            {
              ex.AddData("section", section);
              ex.AddData("key", key);
              ex.AddData("Value", value);
              string msg = string.Format("Error parsing a setting value which looks like a Guid");
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Database, msg, ex);
            }
          }
        }
      }
    }

    /// <summary>
    /// The trimmed number, followed by the trimmed description in parentheses when it is visible
    /// and differs from the number. Number 123 with description Savings gives 123 (Savings);
    /// description 123 gives just 123.
    /// </summary>
    private static string BuildAccountDescription(Account account) {
      string accountDescription = account.Number.Trim();
      string accountName = account.Description.ToNonNullString().Trim();

      if (accountName.IsVisible() && (accountName != accountDescription)) {   // description available?
        accountDescription = accountDescription + " (" + accountName + ")";
      }

      return accountDescription;
    }

    /// <summary>
    /// Milliseconds are removed so times that differ only below one second compare equal;
    /// 12:00:00.750 becomes 12:00:00.000. A missing LastUpdate counts as DateTime.MinValue and
    /// loses against any set date.
    /// </summary>
    private static DateTime GetLastUpdate(Account account) {
      if (account.LastUpdate.HasValue) {
        DateTime date = account.LastUpdate.Value;
        date = date.AddMilliseconds(-date.Millisecond); // remove milliseconds because yellowprinter exported dates containg ms which weren't properly set
        return date;
      }
      else {
        return DateTime.MinValue;
      }
    }

    /// <summary>
    /// Little hack for beta: Older exported mandators might have a modified AccountHolder whose LastUpdate wasn't not set 
    /// due to a bug (PAY-2334) and therefore also the exported old mandator has the AccountHolder and LastUpdate of the 
    /// recent, latest updated, one. => Don't let it be overwritten by an imported mandator if it has the same data.
    ///
    /// We could improve this code by checking which finance manager last wrote to a file and import then, but then we have
    /// to save all revisions for all files to correctly apply this.
    /// </summary>
    /// <param name="account0">Account not to be overwritten</param>
    /// <param name="account1">Account which may be overwritten</param>
    /// <returns>True if all columns except id and last update are equal</returns>
    private static bool AccountsHaveSameContent(Account account0, Account account1)
    {
      // Compares with object.Equals, so equal values held in different boxed types count as
      // different.
      foreach (esColumnMetadata column in account0.es.Meta.Columns)
      {
        string columnName = column.Name;
        if (columnName != "AccountId" && columnName != "LastUpdate")
        {
          object val0 = account0.GetColumn(columnName);
          object val1 = account1.GetColumn(columnName);
          if (!(Equals(val0, val1)))
            return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Called by ZipFile to indicate progress during the unzip process
    /// </summary>
    private void OnUnzipPercentDone(Object source, ExtractProgressEventArgs args)
    {
      Assertions.Assert(stepPercent != 0, "'stepPercent' is defined");

      // A cancellation requested on the wait window is passed to the zip library through
      // args.Cancel.
      if (wndWait.CancellationPending)
      {
        args.Cancel = true;
      }

      // Progress is scaled to stepPercent: with 10, and 3 of 12 entries extracted, 30 / 12 gives 2
      // by integer division.
      if (args.EventType == ZipProgressEventType.Extracting_AfterExtractEntry && args.EntriesTotal > 0)
      {
        int progress = args.EntriesExtracted * stepPercent / args.EntriesTotal;
        wndWait.SetProgress(progress);
      }
    }

    /// <summary>
    /// After import completed, get import result
    /// </summary>
    private void bgwImport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {   // after OnDoWork()
      // Cancellation is checked before errors here, the reverse of the export handler. A
      // successful result with a mandator id binds the current user to that mandator and grants
      // all permissions when GrantUserPermissions is set. It then reloads the list and selects the
      // imported mandator by name. Any other successful feedback is only shown.
      ExMandatorImportFeedback feedback = null;

      if (e.Cancelled) {   // user cancelled
        LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Info, LogManager.LogType.Database, "Import was cancelled.");
      } else if (e.Error != null) {   // exception
        feedback = new ExMandatorImportFeedback(true, Exceptions.ToUserText(e.Error));
      } else {   // everything fine
        LogManager.Instance.WriteLogMsg (LogManager.LogLevel.Error, LogManager.LogType.Database, e.Error);
        feedback = (ExMandatorImportFeedback)e.Result;
      }

      wndWait.Close();

      if (feedback != null) {   // user not cancelled
        if (!feedback.error) {   // import was successfull
          MessageBox.Show(this, feedback.message, Strings.Importing, MessageBoxButtons.OK, MessageBoxIcon.Information);
          if (feedback.mandId != 0) {
            // Associate user with mandator
            MandatorUser.SaveMandatorUser(feedback.mandId, UserContext.Instance.UserId);

            if ((GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "GrantUserPermissions", Defaults.DefaultgrantPermissions) == true)) {
              MandatorUserPermission.SetAllPermissions(feedback.mandId, UserContext.Instance.UserId);
            }

            // Add mandator to list and select
            LoadMandanten();
            int index = listBox1.FindStringExact(feedback.mandName);
            if (index > -1)
              listBox1.SelectedIndex = index;
          }
        }
        else {   // error occurred
          MessageBox.Show(this, String.Format(Strings.String85, feedback.message), Strings.Importing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }

      this.Enabled = true;
      Unlock(ref dbLock);
    }

    /// <summary>
    /// Disposes the designer components before the base class.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Container for designer components, disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label4;
    private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
    private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
    private ZalroRix.Shared.GUI.Controls.GlassButton btnExport;
    private ZalroRix.Shared.GUI.Controls.GlassButton btnImport;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private ZalroRix.Shared.GUI.Controls.GlassButton btExportCamt53;

    /// <summary>
    /// Designer layout. The list's double click is wired to btnOK_Click, so it acts like OK, and
    /// both file dialogs default to the mexport extension used for export names.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLoginMandator));
      this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.btnExport = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.label4 = new System.Windows.Forms.Label();
      this.btnImport = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.listBox1 = new System.Windows.Forms.ListBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.btExportCamt53 = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.customPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // customPanel
      // 
      resources.ApplyResources(this.customPanel, "customPanel");
      this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.customPanel.Controls.Add(this.btExportCamt53);
      this.customPanel.Controls.Add(this.pictureBox1);
      this.customPanel.Controls.Add(this.listBox1);
      this.customPanel.Controls.Add(this.btnExport);
      this.customPanel.Controls.Add(this.btnImport);
      this.customPanel.Controls.Add(this.label2);
      this.customPanel.Controls.Add(this.label3);
      this.customPanel.Controls.Add(this.label4);
      // 
      // helpProvider
      // 
      resources.ApplyResources(this.helpProvider, "helpProvider");
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.Name = "btnOK";
      this.btnOK.OuterBorderColor = System.Drawing.Color.Gray;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.DefaultExt = "mexport";
      resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
      this.saveFileDialog1.RestoreDirectory = true;
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.DefaultExt = "mexport";
      resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
      this.openFileDialog1.RestoreDirectory = true;
      // 
      // btnExport
      // 
      resources.ApplyResources(this.btnExport, "btnExport");
      this.btnExport.Name = "btnExport";
      this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // btnImport
      // 
      resources.ApplyResources(this.btnImport, "btnImport");
      this.btnImport.Name = "btnImport";
      this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
      // 
      // listBox1
      // 
      resources.ApplyResources(this.listBox1, "listBox1");
      this.listBox1.FormattingEnabled = true;
      this.listBox1.Name = "listBox1";
      this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
      this.listBox1.DoubleClick += new System.EventHandler(this.btnOK_Click);
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // btExportCamt53
      // 
      resources.ApplyResources(this.btExportCamt53, "btExportCamt53");
      this.btExportCamt53.Name = "btExportCamt53";
      // 
      // DlgLoginMandator
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.HandleEnterKey = false;
      this.HelpButton = true;
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.Name = "DlgLoginMandator";
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgLoginMandator_FormClosing);
      this.Load += new System.EventHandler(this.DlgLoginMandator_Load);
      this.Shown += new System.EventHandler(this.DlgLoginMandator_Shown);
      this.Controls.SetChildIndex(this.btnOK, 0);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.customPanel, 0);
      this.customPanel.ResumeLayout(false);
      this.customPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
