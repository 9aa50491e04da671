/*
 * Launches two external collection tools with the current mandator's paths, uploads a user-chosen
 * LSV file to the bank, and fetches the bank's LSV feedback file, which is then saved and opened.
 * Upload and feedback download follow the same path: a start method on the UI thread checks that
 * online transactions are allowed, runs the account wizard, fires the transfer-started event,
 * packs a request bag into a thread bag and starts the given BackgroundWorker. The matching DoWork
 * handler calls the Valnerel business functions, which fill a response bag, and the completed
 * handler shows the result and always fires the transfer-stopped event. The worker passed in must
 * already have the matching DoWork and completed handlers attached, because the start methods only
 * call RunWorkerAsync.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// Holds only static members and constants, so no state is kept between calls apart from the
    /// shared encodings.
    /// </summary>
    internal class Lsv
    {
        #region Private Members

        /// <summary>
        /// Feedback files go under the current mandator folder in this subfolder.
        /// </summary>
        const string LsvSubPath = "LSV";
        /// <summary>
        /// Produces names such as "LSV 2024-03-07 09-05.txt". With minute resolution, two downloads
        /// in the same minute overwrite each other.
        /// </summary>
        const string LsvFeedbackFileNameFormat = "LSV {0,4:0000}-{1,2:00}-{2,2:00} {3,2:00}-{4,2:00}.txt";
        /// <summary>
        /// Uploaded LSV files are read as ISO-8859-1, one byte per character, so the bytes of the
        /// file map one to one onto the string that is sent.
        /// </summary>
        static Encoding LsvDataEncoding = Encoding.GetEncoding("ISO-8859-1");
        static Encoding LsvFeedbackEncoding = Encoding.GetEncoding("ISO-8859-1");
        const string DefaultCharset = "ISO-8859-1";

        #endregion

        #region Public Methods
        /// <summary>
        /// Ankeforderung LSV+
        /// </summary>
        /// <returns></returns>
        internal static Process OnStartInkasso()
        {
          // Stays null unless Start succeeds, so null tells the caller that nothing was launched.
          Process externalProcess = null;

          // Without a current mandator path nothing is launched and null is returned.
          string currentMandatorPath = UserContext.Instance.CurrentMandatorPath;
          if (!string.IsNullOrEmpty(currentMandatorPath))
          {
            string programPath = UserContext.Instance.ProgramPath;
            // The extensions32 subfolder holds the executable and also serves as its working
            // directory.
            programPath = Path.Combine(programPath, "extensions32");

            string mandatorDataPath = UserContext.Instance.RootDataPath;
            char[] charsToTrim = { '\\' };
            // Trailing backslashes are removed because a backslash right before the closing quote
            // would escape that quote in the command line.
            string mandatorPathParameter = currentMandatorPath.TrimEnd(charsToTrim);
            string mandatorDataPathParameter = mandatorDataPath.TrimEnd(charsToTrim);
            string applicationCaption = UserContext.Instance.MainWindowTitle;
            // The language is passed on as the integer value of its enum.
            int applLanguage = (int)UserContext.Instance.Language;

            string fileName = Path.Combine(programPath, "SELLAZA.LSVplus.exe");

            // Argument order is mandator path, data path, caption, language number; the started
            // program reads them by position.
            string arguments = "\"" + mandatorPathParameter + "\" \"" + mandatorDataPathParameter + "\" \"" + applicationCaption + "\" " + applLanguage;

            // Global settings will be applied to called process
            arguments += UserContext.Instance.XmlLogWriter.SettingsAsCmdArguments;

            // Start failures, such as a missing executable raising Win32Exception, are only logged
            // at Information level; the caller then receives null.
            try
            {
              Process process = new Process();
              ProcessStartInfo startInfo = new ProcessStartInfo();
              startInfo.WorkingDirectory = programPath;
              startInfo.FileName = fileName;
              startInfo.Arguments = arguments;
              startInfo.UseShellExecute = true;

              process.StartInfo = startInfo;
              // The process object is logged before it is started, so the log shows the attempt
              // even when Start throws.
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, process);

              process.Start();
              // Assigned only after Start returns, so a failed start never hands back an unstarted
              // process.
              externalProcess = process;
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, win32Exception);
            }
            catch (Exception ex)
            {
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, ex);
            }
          }

          return externalProcess;
        }

      /// <summary>
      /// Starts the collection app. Its argument order differs from the LSV+ tool: language first,
      /// then data path, mandator path, caption and mandator name.
      /// </summary>
      internal static Process OnStartInkassoApp()
      {
          Process externalProcess = null;

          string currentMandatorPath = UserContext.Instance.CurrentMandatorPath;
          if (!string.IsNullOrEmpty(currentMandatorPath))
          {
              string programPath = UserContext.Instance.ProgramPath;
              programPath = Path.Combine(programPath, "extensions32");

              string mandatorDataPath = UserContext.Instance.RootDataPath;
              char[] charsToTrim = { '\\' };
              // Trailing backslashes are trimmed for the same quoting reason as in OnStartInkasso.
              string mandatorPathParameter = currentMandatorPath.TrimEnd(charsToTrim);
              string mandatorDataPathParameter = mandatorDataPath.TrimEnd(charsToTrim);
              string applicationCaption = UserContext.Instance.MainWindowTitle;
              int applLanguage = (int)UserContext.Instance.Language;
              string fileName = Path.Combine(programPath, "SELLAZA.InkassoApp.exe");

              // With language 1, for example, this gives 1 "data path" "mandator path" "caption"
              // "mandator name". Unlike the LSV+ call, no log settings are appended.
              string arguments = applLanguage +" \"" + mandatorDataPathParameter + "\" \"" + mandatorPathParameter + "\" \"" + UserContext.Instance.MainWindowTitle + "\" \"" + UserContext.Instance.CurrentMandatorName + "\"";

              try
              {
                  Process process = new Process();
                  ProcessStartInfo startInfo = new ProcessStartInfo();
                  startInfo.WorkingDirectory = programPath;
                  startInfo.FileName = fileName;
                  startInfo.Arguments = arguments;
                  startInfo.UseShellExecute = true;

                  process.StartInfo = startInfo;
                  LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, process);

                  process.Start();
                  externalProcess = process;
              }
              catch (System.ComponentModel.Win32Exception win32Exception)
              {
                  LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, win32Exception);
              }
              catch (Exception ex)
              {
                  LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, ex);
              }
          }
         
          return externalProcess;
      }

        /// <summary>
        /// Reads a user-chosen LSV file and sends it to the bank on the background worker. It
        /// returns quietly when online transactions are disabled, no file is read, or the wizard is
        /// cancelled.
        /// </summary>
        internal static void OnUploadLsvData(IntPtr parentForm, BackgroundWorker bwLsvUpload)
        {
            // When online transactions are not allowed, no dialog is shown at all.
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            string lsvFileName;
            // Null from a cancelled dialog or a failed read stops here, and so does a file that
            // reads as empty.
            string fileContent = GetLsvFileContent(parentForm, out lsvFileName);
            if (string.IsNullOrEmpty(fileContent))
            {
                return;
            }

            // The wizard supplies the contract identifiers and the close-session choice that go
            // into the request bag.
            DlgAccountDownloadWizard downloadWizard = new DlgAccountDownloadWizard(WorkCommand.ValnerelLsvDebit,
	            Feature.IntegratedTransactionsValnerel
            );

            if (downloadWizard.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            //Log
            string transferMsg = string.Format(Strings.LsvUpload, lsvFileName);
            // The upload is logged before the transfer starts, so the entry exists even if the
            // upload later fails.
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Register, transferMsg);
            // Every path after this point must reach FireTransferStopped, which
            // OnLsvUploadCompleted does in its finally block.
            EventCenter.FireTransferStarted();

            // The parent form handle travels with the request so that the completed handler can
            // own its message boxes.
            LsvUploadRequestBag requestBag = new LsvUploadRequestBag();
            requestBag.ContractId = downloadWizard.ContractId;
            requestBag.ValnerelContractId = downloadWizard.ValnerelContractId;
            requestBag.ValnerelClearingNo = downloadWizard.ValnerelClearingNo;
            requestBag.ParentForm = parentForm;
            // CloseSession from the wizard decides whether the bank session is ended after the
            // upload.
            requestBag.Logout = downloadWizard.CloseSession;
            requestBag.Data = fileContent;

            // The thread bag carries the request into the worker and comes back with the response
            // as the worker's Result.
            LsvUploadThreadBag threadBag = new LsvUploadThreadBag();
            threadBag.RequestBag = requestBag;

            // Do It!
            bwLsvUpload.RunWorkerAsync(threadBag);
        }

        /// <summary>
        /// Runs on the worker thread, so the UI culture is set again here for any localized text
        /// built during the upload.
        /// </summary>
        internal static void OnLsvUploadDoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, so the UI culture has to be set on that thread.
            UserContext.Instance.SetCurrentThreadUICulture();

            // A missing or wrong argument would throw here; BackgroundWorker then hands the
            // exception to the completed handler as e.Error.
            LsvUploadThreadBag threadBag = e.Argument as LsvUploadThreadBag;
            LsvUploadRequestBag requestBag = threadBag.RequestBag;

            // response bag
            threadBag.ResponseBag = new CommonResponseBag(requestBag.ContractId);

            // Do It!
            ValnerelFinancialBusinessFunctions financialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
            // LsvUpload writes its outcome into the response bag that the completed handler reads.
            financialBusinessFunctions.LsvUpload(requestBag, threadBag.ResponseBag);

            // Returning the whole thread bag gives the completed handler both the parent form and
            // the response.
            e.Result = threadBag;
        }

        /// <summary>
        /// Running means another step still owns the transfer, so no message is shown; the
        /// transfer-stopped event still fires.
        /// </summary>
        internal static void OnLsvUploadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
          // The finally block pairs the transfer-stopped event with the transfer-started event
          // fired before the worker began.
          try
          {
            UserContext.Instance.SetCurrentThreadUICulture();

            // When Error is set, reading e.Result would throw, so the handler returns before
            // touching it; this message box has no owner window.
            if (e.Error != null)
            {
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "LSV upload failed", e.Error);
              MessageBox.Show(Strings.LsvUploadFailed, Strings.DataUploadFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
            }

            LsvUploadThreadBag threadBag = e.Result as LsvUploadThreadBag;
            LsvUploadRequestBag requestBag = threadBag.RequestBag;
            CommonResponseBag responseBag = threadBag.ResponseBag;

            // Only an OK response counts as success; every other response except Running builds a
            // failure message.
            if (responseBag.BankGatewayResponse == BankGatewayResponse.OK)
            {
              string message = Strings.LsvUploadOk;

              MessageBox.Show(new WindowWrapper(requestBag.ParentForm), message, Strings.DataUploadOk, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (responseBag.BankGatewayResponse != BankGatewayResponse.Running)
            {
              // Starts from the generic failure text; with an error message present it becomes,
              // for example, that text, a blank line, then the bank text wrapped in
              // MessageFromBank.
              string message = Strings.LsvUploadFailed;

              if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
              {
                // Guards against an empty resource string, so that the message does not begin with
                // blank lines.
                if (!string.IsNullOrEmpty(message))
                  message += Environment.NewLine + Environment.NewLine;
                if (responseBag.ErrorMessageIsFromBank)
                  message += string.Format(Strings.MessageFromBank, responseBag.ErrorMessage);
                else
                  message += responseBag.ErrorMessage;
              }

              // Covers an empty resource string with no error message, though the fallback is the
              // same resource.
              if (string.IsNullOrEmpty(message))
              {
                message = Strings.LsvUploadFailed;
              }

              MessageBox.Show(new WindowWrapper(requestBag.ParentForm), message, Strings.DataUploadFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          finally
          {
            EventCenter.FireTransferStopped();
          }
        }

        /// <summary>
        /// Asks for the feedback file on the background worker; same guard and cancel rules as the
        /// upload.
        /// </summary>
        internal static void OnDownloadLsvFeedback(IntPtr parentForm, BackgroundWorker bwLsvFeedbackDownload)
        {
            // Same guard as the upload, but no file is chosen, because the data comes from the
            // bank.
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            // The wizard is opened with the feedback-download command, so the contract chosen
            // applies to fetching feedback.
            DlgAccountDownloadWizard downloadWizard = new DlgAccountDownloadWizard(WorkCommand.LsvFeedbackDownloadStatus, Feature.IntegratedTransactionsValnerel);
            if (downloadWizard.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // From here on the completed handler's finally block fires the matching
            // transfer-stopped event.
            EventCenter.FireTransferStarted();

            // hole Data
            // transfer request and response bags
            LsvFeedbackDownloadRequestBag requestBag = new LsvFeedbackDownloadRequestBag();

            // Unlike the upload request, this bag carries no Data; the response bag receives the
            // downloaded bytes.
            requestBag.ContractId = downloadWizard.ContractId;
            requestBag.ValnerelContractId = downloadWizard.ValnerelContractId;
            requestBag.ValnerelClearingNo = downloadWizard.ValnerelClearingNo;
            requestBag.ParentForm = parentForm;
            requestBag.Logout = downloadWizard.CloseSession;

            // thread bag
            LsvFeedbackDownloadThreadBag threadBag = new LsvFeedbackDownloadThreadBag();
            threadBag.RequestBag = requestBag;

            // Download
            bwLsvFeedbackDownload.RunWorkerAsync(threadBag);
        }

        internal static void OnLsvFeedbackDownloadDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread, so the UI culture is set again here just as for the
            // upload.
            UserContext.Instance.SetCurrentThreadUICulture();

            LsvFeedbackDownloadThreadBag threadBag = e.Argument as LsvFeedbackDownloadThreadBag;
            LsvFeedbackDownloadRequestBag requestBag = threadBag.RequestBag;

            // response bag
            threadBag.ResponseBag = new CommonResponseBag(requestBag.ContractId);

            // Do It!
            ValnerelFinancialBusinessFunctions financialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
            // LsvFeedbackDownload stores the bytes and the gateway response in the response bag.
            financialBusinessFunctions.LsvFeedbackDownload(requestBag, threadBag.ResponseBag);

            e.Result = threadBag;
        }

        internal static void OnLsvFeedbackDownloadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
          try
          {
            // The finally block below fires the transfer-stopped event even when this handler
            // returns early.
            UserContext.Instance.SetCurrentThreadUICulture();

            // As with the upload, e.Result is never read once Error is set.
            if (e.Error != null)
            {
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "LSV feedback download failed", e.Error);
              MessageBox.Show(Strings.TransferFailedLsv, Strings.DataUploadFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
            }

            LsvFeedbackDownloadThreadBag threadBag = e.Result as LsvFeedbackDownloadThreadBag;
            LsvFeedbackDownloadRequestBag requestBag = threadBag.RequestBag;
            CommonResponseBag responseBag = threadBag.ResponseBag;

            // Stays null when the response has no data, which sends an OK response to the failure
            // branch.
            string lsvFeedbackResult = null;
            if (responseBag.Data != null)
            {
              // The response is decoded as UTF-8 but written in ShowLsvFeedback as ISO-8859-1.
              lsvFeedbackResult = Encoding.UTF8.GetString(responseBag.Data).Trim();
            }

            // An OK response with empty content falls through to the error branch below.
            if (responseBag.BankGatewayResponse == BankGatewayResponse.OK && !string.IsNullOrEmpty(lsvFeedbackResult))
            {
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Register, Strings.LsvFeedbackDownloadOk);
              // Only a non-empty result after trimming is saved and opened.
              ShowLsvFeedback(lsvFeedbackResult);
            }
            else if (responseBag.BankGatewayResponse == BankGatewayResponse.Nodata)
            {
              // Nodata gets an information box rather than an error, and is logged to the register
              // log.
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Register, Strings.LsvFeedbackNoData);
              MessageBox.Show(new WindowWrapper(requestBag.ParentForm), Strings.LsvFeedbackNoData, Strings.NoData, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (responseBag.BankGatewayResponse != BankGatewayResponse.Running)
            {
              // Begins empty because, unlike the upload, the generic text depends on whether
              // content came back.
              string errorMessage = string.Empty;

              // The generic failure text is added only when no content came back; the bank's error
              // message is then appended after a blank line.
              if (string.IsNullOrEmpty(lsvFeedbackResult))
              {
                errorMessage = Strings.TransferFailedLsv;
              }

              if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
              {
                if (!string.IsNullOrEmpty(errorMessage))
                  errorMessage += Environment.NewLine + Environment.NewLine;
                if (responseBag.ErrorMessageIsFromBank)
                  errorMessage += string.Format(Strings.MessageFromBank, responseBag.ErrorMessage);
                else
                  errorMessage += responseBag.ErrorMessage;
              }

              // Covers an OK response with content but no error message, which would otherwise
              // show an empty box.
              if (string.IsNullOrEmpty(errorMessage))
              {
                errorMessage = Strings.TransferFailedLsv;
              }

              MessageBox.Show(new WindowWrapper(requestBag.ParentForm), errorMessage, Strings.DataUploadFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              // The same text is written to the register log after the user closes the box.
              LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Register, errorMessage);
            }
          }
          finally
          {
            EventCenter.FireTransferStopped();
          }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Saves the feedback as a dated text file and opens it with the associated program.
        /// Nothing happens when no mandator path is set.
        /// </summary>
        private static void ShowLsvFeedback(string fileContent)
        {
            // The mandator folder is the base; the LSV subfolder and a time-stamped name are added
            // below.
            string fileName = UserContext.Instance.CurrentMandatorPath;
            if (!string.IsNullOrEmpty(fileName))
            {
                fileName = Path.Combine(fileName, LsvSubPath);
                DateTime now = DateTime.Now;
                string lsvFileName = string.Format(LsvFeedbackFileNameFormat, now.Year, now.Month, now.Day, now.Hour, now.Minute);
                lsvFileName = Path.Combine(fileName, lsvFileName);

                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    if (!Directory.Exists(fileName))
                    {
                        Directory.CreateDirectory(fileName);
                    }

                    // Normalize Line-Feeds
                    NormalizeLineFeed(ref fileContent);

                    // Dateien werden mit CRLF geschrieben
                    File.WriteAllText(lsvFileName, fileContent, LsvFeedbackEncoding);
                }
                catch (Exception ex)
                {
                    // Both the file name and the full feedback text are attached to the exception
                    // before it is logged.
                    Exceptions.AddData(ex, "FileName", lsvFileName);
                    Exceptions.AddData(ex, "FileContent", fileContent);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not write LSV feedback", ex);
                }

                // This also runs after a failed write, so it may try to open a file that does not
                // exist.
                Process.Start(lsvFileName);
            }
        }

        /// <summary>
        /// Turns CRLF, a lone CR and a lone LF into CRLF. CRLF is collapsed first so it does not
        /// become two line breaks.
        /// </summary>
        private static void NormalizeLineFeed(ref string fileContent)
        {
            // A null string is left as it is.
            if (fileContent != null)
            {
                // Traced on "a\r\nb\rc\nd": step one gives "a\nb\rc\nd", step two "a\nb\nc\nd",
                // and step three "a\r\nb\r\nc\r\nd".
                fileContent = fileContent.Replace("\r\n", "\n");
                fileContent = fileContent.Replace("\r", "\n");
                fileContent = fileContent.Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// Returns null when the dialog is cancelled or the read fails. A read error is logged and
        /// also shown to the user.
        /// </summary>
        private static string GetLsvFileContent(IntPtr parentForm, out string lsvFileName)
        {
            // Stays null unless a file was chosen, exists and reads without error.
            string result = null;

            // Null here means the dialog was cancelled.
            lsvFileName = GetLsvFileName();
            // The existence check runs again because the file can vanish between the dialog and
            // the read.
            if (!string.IsNullOrEmpty(lsvFileName) && File.Exists(lsvFileName))
            {
                try
                {
                    // ISO-8859-1 maps every byte to a character, so the read does not fail on byte
                    // values the way a UTF-8 decode could mangle them.
                    result = File.ReadAllText(lsvFileName, LsvDataEncoding);
                }
                catch (Exception ex)
                {
                    Exceptions.AddData(ex, "FileName", lsvFileName);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not read LSV file", ex);
                    string message = string.Format(Strings.LsvFileReadError, lsvFileName, ex.Message);
                    // The Stop icon and the owner window come from the handle passed in by the
                    // caller.
                    MessageBox.Show(new WindowWrapper(parentForm), message, Strings.DataUploadFailed, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

            return result;
        }

        private static string GetLsvFileName()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The filter alternates description and pattern, so this gives two entries: LSV files
            // (*.lsv) first as the default, then all files.
            string filter = string.Format("{0}|{1}|{2}|{3}", Strings.FilterLsvFiles, "*.lsv", Strings.FilterAllFiles, "*.*");
            openFileDialog.Filter = filter;
            openFileDialog.Title = Strings.SelectLsvFile;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.ValidateNames = true;
            openFileDialog.Multiselect = false;
            openFileDialog.SupportMultiDottedExtensions = true;
            // With CheckFileExists set, the dialog itself refuses names of files that do not
            // exist.
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;

            string result = null;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // With Multiselect off, at most one name is returned; the length check guards
                // against none.
                if (openFileDialog.FileNames.Length > 0)
                {
                    result = openFileDialog.FileName;
                }
            }

            return result;
        }

        #endregion
    }
}
