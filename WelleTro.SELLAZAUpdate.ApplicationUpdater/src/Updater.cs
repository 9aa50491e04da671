/*
 * Installs downloaded update packages into an application folder behind a progress dialog, with
 * backup, rollback and logging. Execute runs the Progress dialog, which is given Install as its
 * work handler. Install waits until no process with the configured name runs from the target
 * executable, checks that every listed update file exists, then sends each .zip to InstallZipFile
 * and each .msi/.msp to msiexec. A zip install first backs up the files it will overwrite into one
 * archive shared by the whole run, runs optional pre- and post-install command lists stored as XML
 * inside the zip, and calls Restore on failure. WriteLog writes errors to the Windows event log
 * and relays entries to an optional web service, holding Information entries back until the first
 * non-Information one arrives.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using Ionic.Zip;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Security.AccessControl;
using WelleTro.SELLAZAUpdate.ApplicationUpdater.SELLAZAOnlineUpdateService;
using WelleTro.SELLAZAUpdate.Shared;

namespace WelleTro.SELLAZAUpdate.ApplicationUpdater
{
  public class Updater
  {
    /// <summary>
    /// Pairs a log type with its message so Information entries can be held in bufferedLogs until
    /// WriteLog decides to send them to the server.
    /// </summary>
    private class LogEntry
    {
      public LogEntry(EventLogEntryType type, string msg)
      {
        LogType = type;
        Message = msg;
      }

      public EventLogEntryType LogType { get; private set; }
      public string Message { get; private set; }
    }

    /// <summary>
    /// Used both as the event log name and as the event source, so WriteLog creates and opens a log
    /// with this single name.
    /// </summary>
    private const string LOG_NAME = "SELLAZAOnlineUpdate";

    /// <summary>
    /// The names of the script folder and the two command files as they appear at the root of an
    /// update zip; DeletePatchScripts removes the copies that extraction leaves in
    /// destinationFolder.
    /// </summary>
    private const string PatchSubDirName = "PatchScripts";
    private const string PostInstallCommandFile = "PostInstallCommands.xml";
    private const string PreInstallCommandFile = "PreInstallCommands.xml";

    private readonly string backupFolder;
    private readonly bool disableBackup;
    private readonly bool disableRestart;
    /// <summary>
    /// When set, InstallZipFile moves every existing target file to "&lt;name&gt;.bak" before
    /// extracting, so the previous version stays beside the new one.
    /// </summary>
    private readonly bool renameOriginalFiles;

    private readonly UpdateInfos updateInfos;
    /// <summary>
    /// Set once any call to the web service throws; from then on WriteLog sends nothing to the
    /// server for the rest of the run.
    /// </summary>
    private bool serverLogDisabled = false;

    private readonly Progress progressDlg;

    private readonly CultureInfo uiCulture;

    /// <summary>
    /// Stays null when no service URL is given, and WriteLog checks for null before every server
    /// call.
    /// </summary>
    private SELLAZAOnlineUpdateService.SELLAZAOnlineUpdate sellazaOnlineUpdate;

    private EventLog eventLog;

    private readonly string sourceFolder = String.Empty;
    private readonly string destinationFolder = String.Empty;
    private readonly string applicationName = String.Empty;
    private readonly string processName = String.Empty;
    private readonly string versionNumber = String.Empty;
    private readonly string sellazaOnlineUpdateServiceUrl = String.Empty;

    /// <param name="applicationName">Filename for application to start after installation</param>
    /// <param name="processName">Name of the process to wait for until it is finished, before installation takes place</param>
    /// <param name="versionNumber">Version number of the new installation. Used for the backup filename</param>
    /// <param name="disableBackup">Disable the backup of the installation before update</param>
    /// <param name="disableRestart">Disable the restart of the application after update</param>
    public Updater(string clientGUID, string sourceFolder, string destinationFolder, string applicationName, string processName, string versionNumber, string sellazaOnlineUpdateServiceUrl, string backupFolder, bool disableBackup, bool disableRestart, bool renameOriginalFiles, UpdateInfos updateInfos, CultureInfo uiCulture)
    {
      this.clientGUID = clientGUID;
      this.sourceFolder = sourceFolder;
      this.destinationFolder = destinationFolder;
      this.applicationName = applicationName;
      this.processName = processName;
      this.versionNumber = versionNumber;
      this.sellazaOnlineUpdateServiceUrl = sellazaOnlineUpdateServiceUrl;
      this.disableBackup = disableBackup;
      this.disableRestart = disableRestart;
      this.renameOriginalFiles = renameOriginalFiles;
      this.backupFolder = backupFolder;
      this.updateInfos = updateInfos;
      this.uiCulture = uiCulture;

      // Install is passed to the dialog as its work handler; nothing else starts the update, so
      // Execute must run the dialog.
      progressDlg = new Progress(new DoWorkEventHandler(Install));

      // The fields are already assigned when this throws, so the check covers only the combination
      // of backup enabled with a null or empty folder.
      if (!disableBackup && String.IsNullOrEmpty(backupFolder))
        throw new ArgumentException("Backup enabled, but no backupfolder is specified.", "backupFolder");
    }

    // Hauptmethode
    public void Execute()
    {
      // Blocks until the dialog closes. Afterwards, any exception the dialog recorded is rethrown
      // on the calling thread.
      Application.Run(progressDlg);
      if (progressDlg != null && progressDlg.ActionException != null)
        throw progressDlg.ActionException;
    }

    private void Install(object sender, DoWorkEventArgs ev)
    {
      // The culture is set on the thread that runs Install, so the Strings resources used for
      // messages on that thread come out in the chosen UI language.
      System.Threading.Thread.CurrentThread.CurrentUICulture = uiCulture;

      // These stay at "aborted" and false on every early return and on exceptions; only the last
      // lines of the try block flip them once every step has succeeded.
      InstallAborted = true; //  default: Install was aborted
      ev.Result = false;

      // Full path of the application executable. GetProcessCount compares running processes
      // against it, and it is also what gets started again after the update.
      string fullDestSubFolder = Path.Combine(destinationFolder, applicationName);

      try
      {
        if (sellazaOnlineUpdateServiceUrl != null)
        {
          sellazaOnlineUpdate = new SELLAZAOnlineUpdateService.SELLAZAOnlineUpdate();
          sellazaOnlineUpdate.Url = sellazaOnlineUpdateServiceUrl;
          // Each web service call may take at most 2000 ms, which limits how long a slow or
          // unreachable server can hold up logging.
          sellazaOnlineUpdate.Timeout = 2000;
        }

        Assembly assembly = Assembly.GetEntryAssembly();
        // GetEntryAssembly can return null when no managed entry point exists; the version then
        // formats as an empty string.
        Version version = (assembly != null) ? assembly.GetName().Version : (Version)null;

        progressDlg.ActionText = string.Format("Starting SELLAZAApplicationUpdater. Version: {0}", version);
        WriteLog("Starting SELLAZAApplicationUpdater", EventLogEntryType.Information);
        WriteLog("SourceFolder: " + sourceFolder, EventLogEntryType.Information);
        WriteLog("DestinationFolder: " + destinationFolder, EventLogEntryType.Information);
        WriteLog("ApplicationName: " + applicationName, EventLogEntryType.Information);
        WriteLog("ProcessName: " + processName, EventLogEntryType.Information);
        WriteLog("VersionNumber: " + versionNumber, EventLogEntryType.Information);

        int i = 0;

        // Polls once a second until no matching process is left. With i counting from 0 and the
        // test i > 10, the Cancel/Continue prompt comes on the 11th pass; then i resets and the
        // count starts again.
        int currentProcessCount = GetProcessCount(fullDestSubFolder);
        while (currentProcessCount > 0)
        {
          string msg = string.Format(Strings.STILL_RUNNING, DateTime.Now, applicationName);
          WriteLog(msg, EventLogEntryType.Information);
          progressDlg.ActionText = msg;

          ++i;
          if (i > 10) // Question every 10 seconds
          {
            // Choosing Cancel returns with InstallAborted still true and nothing installed.
            if (Timeout.Display(progressDlg, applicationName) == Timeout.Answer.Cancel)
              return;
            i = 0;
          }
          Thread.Sleep(1000);
          currentProcessCount = GetProcessCount(fullDestSubFolder);
        }

        WriteLog("Application finished... continue", EventLogEntryType.Information);

        UpdateFileInfo[] updateFileInfos = updateInfos.UpdateFileInfos;
        // Splits 100 percent into one part per update file plus two fixed parts. With 3 files: 100
        // / 5 = 20, so 2 × 20 + 3 × 20 = 100. With 4 files: 100 / 6 = 16, so the bar ends at 96.
        // With no files the part size is 50.
        int progessPartSize = 100 / (updateFileInfos.GetLength(0) + 2);

        //Pruefen, ob alle UpdateFiles geladen wurden
        foreach (UpdateFileInfo updateFileInfo in updateFileInfos)
        {
          string file = Path.Combine(sourceFolder, updateFileInfo.FileName);
          if (!File.Exists(file))
          {
            WriteLog("Missing Update-File:" + file, EventLogEntryType.Error);
            progressDlg.ShowMessageBox(string.Format(Strings.MissingUpdateFile, file));
            return;
          }
        }
        // The two fixed parts reserved by the "+ 2" in the part size are both added here, before
        // any file is processed.
        progressDlg.AddPercentageDone(progessPartSize);

        progressDlg.AddPercentageDone(progessPartSize);

        WriteLog("Start to update Application...", EventLogEntryType.Information);
        // Files run in the order given by updateInfos, and the first failure stops the loop. Files
        // that are neither .zip nor .msi/.msp are skipped but still advance the progress bar.
        foreach (UpdateFileInfo updateFileInfo in updateFileInfos)
        {
          string file = Path.Combine(sourceFolder, updateFileInfo.FileName);
          WriteLog("SELLAZAApplicationUpdater: Process file " + file + ".", EventLogEntryType.Information);
          if (file.EndsWith(".zip", StringComparison.InvariantCultureIgnoreCase))
          {
            if (!InstallZipFile(file))
              return;
          }
          else if (file.EndsWith(".msi", StringComparison.InvariantCultureIgnoreCase) || file.EndsWith(".msp", StringComparison.InvariantCultureIgnoreCase))
          {
            if (!InstallMsiFile(file))
              return;
          }
          progressDlg.AddPercentageDone(progessPartSize);
        }

        WriteLog("Update finished.", EventLogEntryType.Information);

        WriteLog("Delete Update-Files in: " + sourceFolder, EventLogEntryType.Information);
        // A file that cannot be deleted is only traced, so a locked package does not fail an
        // otherwise finished update.
        foreach (UpdateFileInfo updateFileInfo in updateFileInfos)
        {
          string file = Path.Combine(sourceFolder, updateFileInfo.FileName);
          try
          {
            File.Delete(file);
          }
          catch (Exception exc)
          {
            Trace.Write(exc);
          }
        }

        if (!disableRestart)
        {
          WriteLog("Restart Application...", EventLogEntryType.Information);

          // Starts the executable path through the shell, without arguments.
          Process.Start(fullDestSubFolder);

          WriteLog("Application '" + fullDestSubFolder + "' started.", EventLogEntryType.Information);
        }
        WriteLog("SELLAZAApplicationUpdater finished.", EventLogEntryType.Information);

        if (eventLog != null)
          eventLog.Close();
        Thread.Sleep(2000);
        ev.Result = true;
        InstallAborted = false; //  Install was not aborted
      }
      catch (Exception ex)
      {
        // Logged as Error, which also flushes buffered server entries, then rethrown so the
        // exception leaves the work handler.
        WriteLog("SELLAZAApplicationUpdater aborted. Cause:" + ex, EventLogEntryType.Error);
        throw;
      }
    }

    /// <summary>
    /// Runs msiexec quietly and waits for it. A non-zero exit code triggers Restore, which replays
    /// the zip backup from this run if one exists; otherwise nothing is rolled back.
    /// </summary>
    private bool InstallMsiFile(string file)
    {
      progressDlg.ActionText = string.Format(Strings.INSTALL_MSI, file);

      // Build the installation command-line string
      WriteLog("Install " + file, EventLogEntryType.Information);
      // /i installs the package and /qn suppresses all UI. APPLICATIONPRGDIR passes the target
      // folder as an MSI property, and /log writes a per-run log to the temp folder under a random
      // name, so repeated runs don't overwrite each other's logs.
      string fileOptions = String.Format("/i \"{0}\" /qn APPLICATIONPRGDIR=\"{1}\" /log \"{2}\"", file, destinationFolder, Path.Combine(Path.GetTempPath(), "SELLAZAApplicationInstaller" + Path.GetRandomFileName() + ".log"));
      WriteLog(fileOptions, EventLogEntryType.Information);

      // Configure and fire the msiexec file
      ProcessStartInfo psi = new ProcessStartInfo();
      psi.FileName = "msiexec.exe";
      psi.Arguments = fileOptions;
      psi.WindowStyle = ProcessWindowStyle.Hidden;
      // WaitForExit blocks this worker thread until msiexec ends; there is no timeout.
      Process msiInstaller = Process.Start(psi);

      // Wait for the process to exit
      msiInstaller.WaitForExit();

      bool success = true;
      if (msiInstaller.ExitCode == 0)
      {
        WriteLog("MsiExec.exe ExitCode: " + msiInstaller.ExitCode + " (ok).", EventLogEntryType.Information);
      }
      else
      {
        WriteLog("MsiExec.exe ExitCode: " + msiInstaller.ExitCode, EventLogEntryType.Error);
        Restore();
        success = false;
      }
      return success;
    }

    public bool InstallAborted { get; private set; }

    /// <summary>
    /// Retrieve the amount of running processes for the given program
    /// </summary>
    /// <param name="programmPath">The path to the program</param>
    /// <returns>Amount of running processed for the give program</returns>
    private int GetProcessCount(string programmPath)
    {
      // Counts only processes whose executable path equals programmPath after both paths are
      // normalised with GetFullPath. The comparison is ordinal and case-sensitive.
      int count = 0;
      
      string fullPath = Path.GetFullPath(programmPath);
      
      if (!String.IsNullOrEmpty(fullPath))
      {
        // Only processes with the configured processName are examined. Matching the path as well
        // means copies of the program installed elsewhere do not block this update.
        Process[] processes = Process.GetProcessesByName(processName);

        foreach (Process process in processes)
        {
          try
          {
            // Reading MainModule can throw for processes this one may not inspect; such processes
            // are logged and not counted.
            var path = process.MainModule?.FileName;
            if (!String.IsNullOrEmpty(path))
            {
              string fullPath2 = Path.GetFullPath(path);
              if (String.Equals(fullPath, fullPath2))
                count++;
            }
          }
          catch (Exception ex)
          {
            WriteLog("Get Process Info failed. Ignore process. Cause:" + ex, EventLogEntryType.Information);
          }

        }
      }
      return count;
    }


    /// <summary>
    /// Steps run in a fixed order: backup, pre-install commands, optional .bak renames, extraction,
    /// deletion of patch scripts, post-install commands. Failures after the pre-install step call
    /// Restore before returning false. Any exception not handled inside, including a failed
    /// ZipFile.Read, reaches the outer catch, which shows the open-failed message and restores.
    /// </summary>
    private bool InstallZipFile(string file)
    {
      try
      {
        WriteLog("Open Zip-File: " + file, EventLogEntryType.Information);

        using (ZipFile zip = ZipFile.Read(file))
        {
          if (!disableBackup)
          {
            progressDlg.ActionText = Strings.BACKUP;
            string backupDetails = string.Format(Strings.BACKUP_DETAILS, destinationFolder, backupFolder, versionNumber);
            progressDlg.DetailText = backupDetails;
            WriteLog(backupDetails, EventLogEntryType.Information);
            // Backup archives only the destination files that this zip will overwrite; a failed or
            // declined backup ends the install before any file is touched.
            bool success = Backup(zip, backupFolder, destinationFolder, versionNumber);
            if (!success)
            {
              Restore();
              return false;
            }
            progressDlg.ActionText = Strings.BACKUP_FINISHED;
            progressDlg.DetailText = String.Empty;
            WriteLog("Backup finished. Success:" + success, EventLogEntryType.Information);
          }


          progressDlg.ActionText = string.Format(Strings.COPY, file);
          progressDlg.DetailText = string.Format(Strings.TO, destinationFolder);

          // A failed pre-install command list ends the install here, before any entry is
          // extracted.
          if (!ExecuteCommands(zip, PreInstallCommandFile))
            return false;

          if (renameOriginalFiles)
          {
            WriteLog("Rename Original files as backup.", EventLogEntryType.Information);
            foreach (ZipEntry ze in zip.Entries)
            {
              if (!ze.IsDirectory)
              {
                string orgFile = Path.Combine(destinationFolder, ze.FileName);
                string newName = orgFile + ".bak";
                if (File.Exists(orgFile))
                {
                  // An older .bak is deleted first because File.Move does not overwrite an
                  // existing target.
                  File.Delete(newName);
                  File.Move(orgFile, newName);
                }
              }
            }
          }

          WriteLog("Unzip File: " + file, EventLogEntryType.Information);


          // Each entry is extracted with overwrite. On failure the user chooses Retry, which
          // repeats the same entry, or cancel, which restores the backup and fails the install.
          foreach (ZipEntry ze in zip.Entries)
          {
            bool retryUnzip;

            do
            {
              retryUnzip = false;
              try
              {
                ze.Extract(destinationFolder, ExtractExistingFileAction.OverwriteSilently);
              }
              catch (Exception exc)
              {
                string filename = Path.Combine(destinationFolder, ze.FileName.Replace('/', Path.DirectorySeparatorChar));
                string message;
                // Only the exact IOException type is matched here, so subclasses of IOException
                // fall through to the later branches. The free-space check picks the message: with
                // 5 MB free and an entry of 10 MB uncompressed, the low-space text is shown;
                // otherwise the file is reported as in use.
                if (exc.GetType() == typeof(IOException) || exc is UnauthorizedAccessException)
                {
                  if (HasLowFreeSpace(destinationFolder, ze.UncompressedSize))
                    message = string.Format(Strings.UnzipFileFailedLowSpace, GetExceptionMsg(exc), Path.GetPathRoot(destinationFolder), filename);
                  else
                    message = string.Format(Strings.UnzipFileFailedFileInUse, GetExceptionMsg(exc), filename);
                  WriteLog("Unzip File failed: " + ze.FileName + " Cause:" + exc, EventLogEntryType.Warning);
                }
                else if (exc is BadReadException || exc is BadCrcException)
                {
                  message = string.Format(Strings.UnzipFileFailedBadRead, GetExceptionMsg(exc), filename);
                  WriteLog("Unzip File failed: " + ze.FileName + " Cause:" + exc, EventLogEntryType.Error);
                }
                else
                {
                  message = string.Format(Strings.UnzipFileFailedMsg, GetExceptionMsg(exc), filename);
                  WriteLog("Unzip File failed: " + ze.FileName + " Cause:" + exc, EventLogEntryType.Error);
                }
                DialogResult ask = progressDlg.ShowRetryMessageBox(message, Strings.UnzipFileFailedCaption);

                if (ask == DialogResult.Retry)
                  retryUnzip = true;
                else
                {
                  Restore();
                  return false;
                }
              }
            } while (retryUnzip);
          }


          // Runs before the post-install commands. Script files used by those commands are taken
          // from the zip itself, not from the copies that extraction left in destinationFolder.
          DeletePatchScripts();

          if (!ExecuteCommands(zip, PostInstallCommandFile))
          {
            Restore();
            return false;
          }
        }
      }
      catch (Exception exc)
      {
        WriteLog("Unable to open Zip-File: " + file + " Cause:" + exc, EventLogEntryType.Error);
        progressDlg.ShowMessageBox(string.Format(Strings.OpenZipFailed, file, GetExceptionMsg(exc)));
        Restore();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Removes the PatchScripts folder and both command files that extraction copied into
    /// destinationFolder. Failures are logged only and never fail the install.
    /// </summary>
    private void DeletePatchScripts()
    {
      try
      {
        string patchScriptDir = Path.Combine(destinationFolder, PatchSubDirName);
        if (Directory.Exists(patchScriptDir))
        {
          Directory.Delete(patchScriptDir, true);
        }
        var patchScriptFile = Path.Combine(destinationFolder, PostInstallCommandFile);
        var preInstallScriptFile = Path.Combine(destinationFolder, PreInstallCommandFile);
        File.Delete(patchScriptFile);
        File.Delete(preInstallScriptFile);
      }
      catch (Exception exc)
      {
        WriteLog("Delete PatchScripts failed. Cause:" + exc, EventLogEntryType.Error);
      }
    }


    /// <summary>
    /// Returns true when the zip has no entry with this name. Otherwise the XML is extracted to
    /// sourceFolder and each child element of the root runs as one command, in document order. The
    /// first failing command stops the list and returns false, and the XML copy is deleted only
    /// when every command succeeded.
    /// </summary>
    private bool ExecuteCommands(ZipFile zip, string fileName)
    {
      ZipEntry patchEntry = zip[fileName];
      if (patchEntry == null)
        return true;

      try
      {
        patchEntry.Extract(sourceFolder, ExtractExistingFileAction.OverwriteSilently);

        XmlDocument doc = new XmlDocument();
        string path = Path.Combine(sourceFolder, fileName);
        doc.Load(path);

        string[] stringArray;

        // Every child node is cast to XmlElement, so a comment or text node under the root throws
        // and the outer catch returns false. DisplayName and Command are required; a missing one
        // throws the same way.
        foreach (XmlElement el in doc.DocumentElement.ChildNodes)
        {
          XmlAttribute attr = (XmlAttribute)el.Attributes.GetNamedItem("DisplayName");

          WriteLog(attr.Value, EventLogEntryType.Information);

          // command
          attr = (XmlAttribute)el.Attributes.GetNamedItem("Command");
          string command = attr.Value;

          // argument
          attr = (XmlAttribute)el.Attributes.GetNamedItem("Arguments");
          string arg = null;
          if (attr != null)
            arg = ResolveVariables(attr.Value);

          WriteLog(command + " " + arg, EventLogEntryType.Information);
          try
          {
            // "copy" splits the raw Arguments on single spaces and resolves the first two tokens
            // as source and target, overwriting the target. Paths containing spaces therefore
            // split into more tokens, and only the first two are used.
            if (0 == string.Compare(command, "copy", true))
            {
              stringArray = attr.Value.Split(' ');
              File.Copy(ResolveVariables(stringArray[0]), ResolveVariables(stringArray[1]), true);
              continue;
            }
            // "delete", "deletedir" and "copy" are matched ignoring case, while
            // "deletedirrecursive", "mkdir" and "script" are matched with case. "deletedir" needs
            // an empty directory.
            if (0 == string.Compare(command, "delete", true))
            {
              File.Delete(arg);
              continue;
            }
            if (0 == string.Compare(command, "deletedir", true))
            {
              Directory.Delete(arg);
              continue;
            }
            if (0 == string.Compare(command, "deletedirrecursive"))
            {
              Directory.Delete(arg, true);
              continue;
            }
            if (0 == string.Compare(command, "mkdir"))
            {
              Directory.CreateDirectory(arg);
              continue;
            }
            if (command == "script")
            {
              // Each script run gets a fresh folder with a random name under the temp path, so
              // earlier runs cannot collide with it; the folder is removed after the script exits.
              string tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
              Directory.CreateDirectory(tempFolder);

              // Extracts everything under PatchScripts, so the script named by ScriptCommand can
              // use sibling files from the same folder.
              zip.ExtractSelectedEntries(PatchSubDirName + "\\*.*", null, tempFolder);
              XmlAttribute scriptKindAttr = el.Attributes["ScriptCommand"];
              if (scriptKindAttr == null)
              {
                WriteLog("Missing ScriptCommand-Argument for Script Command.", EventLogEntryType.Error);
                return false;
              }

              string scriptKind = scriptKindAttr.Value;
              string scriptFilePath = Path.Combine(Path.Combine(tempFolder, PatchSubDirName), scriptKind);

              Process script = Process.Start(scriptFilePath, arg);
              script.WaitForExit();
              try
              {
                Directory.Delete(tempFolder, true);
              }
              catch (Exception exc)
              {
                WriteLog("Delete temp script dir failed. Cause" + exc, EventLogEntryType.Information);
              }

              // The exit code is read after the temp folder is deleted, so a failed cleanup is
              // only logged and does not decide the result.
              if (script.ExitCode != 0)
              {
                WriteLog(string.Format("Process failed with exit code {0}. Command:{1}", script.ExitCode, command), EventLogEntryType.Error);
                return false;
              }
              continue;
            }
            else // execute command directly
            {
              // Any other command is treated as a program path with placeholders resolved, started
              // with the resolved Arguments; a non-zero exit code fails the list.
              command = ResolveVariables(command);
              Process process = Process.Start(command, arg);
              process.WaitForExit();
              if (process.ExitCode != 0)
              {
                WriteLog(string.Format("Process failed with exit code {0}. Command:{1}", process.ExitCode, command), EventLogEntryType.Error);
                return false;
              }
            }
          }
          catch (Exception exc)
          {
            WriteLog(exc.ToString(), EventLogEntryType.Error);
            return false;
          }
        }

        File.Delete(path);
      }
      catch (Exception exc)
      {
        WriteLog("Executing Commmands failed from:" + fileName + " Cause:" + exc, EventLogEntryType.Error);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Replaces the two placeholders by plain ordinal, case-sensitive text replacement. With
    /// destinationFolder "C:\App", "[DestinationFolder]\bin" becomes "C:\App\bin"; a differently
    /// cased placeholder stays as it is.
    /// </summary>
    private string ResolveVariables(string expression)
    {
      string result = expression.Replace("[DestinationFolder]", destinationFolder);
      result = result.Replace("[SourceFolder]", sourceFolder);

      return result;
    }

    /// <summary>
    /// Sent with every server log call to identify this client.
    /// </summary>
    private readonly string clientGUID = String.Empty;
    /// <summary>
    /// True until the first non-Information entry is logged. While true, Information entries are
    /// only kept in bufferedLogs, so a run that logs no warning or error sends none of them to the
    /// server.
    /// </summary>
    private bool bufferServerLog = true;
    private readonly List<LogEntry> bufferedLogs = new List<LogEntry>();

    /// <summary>
    /// The event source is created and the log opened on first use, but only Error entries are
    /// written locally, and any event log failure is ignored. Server relay follows: Information is
    /// buffered or sent directly; Warning and Error first flush the buffer, switch buffering off,
    /// then go out through WriteLogEntryError. Any server exception sets serverLogDisabled for the
    /// rest of the run.
    /// </summary>
    private void WriteLog(string message, EventLogEntryType type)
    {
      try
      {
        if (eventLog == null)
        {
          if (!EventLog.SourceExists(LOG_NAME))
            EventLog.CreateEventSource(LOG_NAME, LOG_NAME);
          eventLog = new EventLog(LOG_NAME);
          eventLog.Source = LOG_NAME;
        }

        if (type == EventLogEntryType.Error)
          eventLog.WriteEntry(message, type);
      }
      catch
      {
        //  do nothing
      }

      if (sellazaOnlineUpdate != null && !serverLogDisabled)
      {
        try
        {
          if (type == EventLogEntryType.Information)
          {
            if (bufferServerLog)
              bufferedLogs.Add(new LogEntry(type, message));
            else
              sellazaOnlineUpdate.WriteLogEntryInformation(clientGUID, message);
          }
          else
          {
            if (bufferServerLog)
            {
              foreach (LogEntry entry in bufferedLogs)
              {
                if (entry.LogType == EventLogEntryType.Information)
                  sellazaOnlineUpdate.WriteLogEntryInformation(clientGUID, entry.Message);
                else
                  sellazaOnlineUpdate.WriteLogEntryError(clientGUID, entry.Message);
              }

              bufferServerLog = false;
              bufferedLogs.Clear();
            }
            sellazaOnlineUpdate.WriteLogEntryError(clientGUID, message);
          }
        }
        catch (Exception x)
        {
          serverLogDisabled = true;
          Trace.WriteLine("Send LogMsg to server failed. Cause:" + x.Message + " (" + x.GetType() + ")");
        }
      }
    }

    #region Backup
    /// <summary>
    /// Builds zip-file string
    /// </summary>
    /// <param name="versNumber"></param>
    /// <returns></returns>
    private string CreateZipName(string versNumber)
    {
      if (String.IsNullOrEmpty(versNumber))
        versNumber = "X.X.X.X";
      return String.Format("OnlineUpdateBackup_{0}_{1}_{2}", versNumber, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmss"));
    }

    /// <summary>
    /// Chosen on the first Backup call and kept for the whole run, so every zip in one update adds
    /// to the same archive. Restore reads this archive back.
    /// </summary>
    private string backupFileName = String.Empty;

    /// <summary>
    /// Builds a backup zip-file for the installation
    /// </summary>
    /// <param name="patchZip">Handle for the zip-file with the patch</param>
    /// <param name="backupDestDir">Archivename to build</param>
    /// <param name="backupSourceDir">Source Directory to archive</param>
    /// <param name="versNumber">Version for the Archivename</param>
    /// <returns>true, if the archive was completed, otherwise false</returns>
    private bool Backup(ZipFile patchZip, string backupDestDir, string backupSourceDir, string versNumber)
    {
      bool newBackup = false;

      bool success = true;
      bool retry;
      do
      {

        retry = false;

        if (String.IsNullOrEmpty(backupFileName))
          backupFileName = Path.Combine(backupDestDir, CreateZipName(versNumber)) + ".zip";

        try
        {
          ZipFile backupZip;
          if (File.Exists(backupFileName))
          {
            WriteLog("Read existing Backup. File: " + backupFileName, EventLogEntryType.Information);
            backupZip = ZipFile.Read(backupFileName);
          }
          else
          {
            WriteLog("Create new Backup. File: " + backupFileName, EventLogEntryType.Information);
            Directory.CreateDirectory(backupDestDir);
            backupZip = new ZipFile(backupFileName);
            newBackup = true;
          }

          // The using block disposes backupZip, whether it was read from disk or newly created.
          using (ZipFile z = backupZip)
          {
            foreach (string entry in patchZip.EntryFileNames)
            {
              string archiveSubDir = Path.GetDirectoryName(entry);

              string entryFileName = Path.Combine(backupSourceDir, entry);
              if (File.Exists(entryFileName))
              {
                if (!backupZip.ContainsEntry(entry))
                {
                  z.AddFile(entryFileName, archiveSubDir);
                }
              }
            }
            WriteLog("Save Backup. File-Count: " + backupZip.Count, EventLogEntryType.Information);
            backupZip.Save();
          }
        }
        catch (Exception exc)
        {
          string message;
          if (exc.GetType() == typeof(IOException))
          {
            message = Strings.BACKUP_FILE_IN_USE;
            WriteLog("Backup failed. Cause: " + exc, EventLogEntryType.Warning);
          }
          else
          {
            message = Strings.BACKUP_FAILED;
            WriteLog("Backup failed. Cause: " + exc, EventLogEntryType.Error);
          }

          DialogResult ask = progressDlg.ShowRetryMessageBox(string.Format(message, GetExceptionMsg(exc)), Strings.BACKUP_FAILED_CAPTION);

          if (ask == DialogResult.Retry)
            retry = true;
          else
            success = false;
        }

      } while (retry);

      // Access rules are adjusted only for an archive created in this call and only on NTFS; any
      // failure is logged as a warning and does not affect the result.
      if (newBackup)
      {
        // Try to protect user-files in backup
        try
        {
          DriveInfo drive = new DriveInfo(Path.GetPathRoot(backupFileName));
          if (drive.DriveFormat == "NTFS") // SetAccessControl does not work under FAT
          {
            // Set no inheritance and keep existing accessrules
            FileSecurity securityDescriptor = File.GetAccessControl(backupFileName);
            securityDescriptor.SetAccessRuleProtection(false, false);
            File.SetAccessControl(backupFileName, securityDescriptor);
          }
        }
        catch (Exception exc)
        {
          WriteLog("Set AccessRules failed. Cause:" + exc, EventLogEntryType.Warning);
        }
      }
      WriteLog("Backup completed.", EventLogEntryType.Information);

      return success;
    }

    /// <summary>
    /// Restores an archive
    /// </summary>
    private void Restore()
    {
      WriteLog("Start Restore: " + backupFileName, EventLogEntryType.Information);
      if (String.IsNullOrEmpty(backupFileName) || !File.Exists(backupFileName))
        return;

      bool retryRestore;
      do
      {
        retryRestore = false;
        try
        {
          using (ZipFile z = ZipFile.Read(backupFileName))
          {
            foreach (ZipEntry e in z.Entries)
            {
              string path = Path.Combine(destinationFolder, e.FileName);

              DateTime lastAccdessTime = File.GetLastWriteTime(path);
              if (e.LastModified != new DateTime(lastAccdessTime.Year, lastAccdessTime.Month, lastAccdessTime.Day, lastAccdessTime.Hour, lastAccdessTime.Minute, lastAccdessTime.Second))
                e.Extract(destinationFolder, ExtractExistingFileAction.OverwriteSilently);
            }
          }
        }
        catch (Exception exc)
        {
          WriteLog("Restore failed. Cause:" + exc, EventLogEntryType.Error);
          DialogResult ask = progressDlg.ShowRetryMessageBox(string.Format(Strings.RestoreFailed, GetExceptionMsg(exc)), Strings.RestoreFailedCaption);

          if (ask == DialogResult.Retry)
            retryRestore = true;
        }
      } while (retryRestore);
    }

    #endregion Backup

    #region Helpers
    /// <summary>
    /// Joins the messages of the exception and its InnerException chain, one line each and at most
    /// 10 levels, using the type name when a message is empty. A wrapper around an IOException
    /// yields two lines.
    /// </summary>
    private string GetExceptionMsg(Exception e)
    {
      StringBuilder builder = new StringBuilder();
      Exception inner = e;
      for (int i = 0; inner != null && i < 10; inner = inner.InnerException, i++)
      {
        builder.AppendLine(String.IsNullOrEmpty(inner.Message) ? inner.GetType().Name : inner.Message);
      }

      return builder.ToString();
    }

    /// <summary>
    /// Returns true only when the drive's free space could be read and is below minFreeBytes. If
    /// the query fails it returns false, so callers fall back to the file-in-use message.
    /// </summary>
    private bool HasLowFreeSpace(string filePath, long minFreeBytes)
    {
      bool hasLowFreeSpace = false;
      try
      {
        DriveInfo drive = new DriveInfo(Path.GetPathRoot(filePath));
        if (drive.AvailableFreeSpace < minFreeBytes)
          hasLowFreeSpace = true;
      }
      catch (Exception exc)
      {
        WriteLog("Query Drive Info failed. Cause:" + exc, EventLogEntryType.Information);
      }
      return hasLowFreeSpace;
    }
    #endregion
  }
}
